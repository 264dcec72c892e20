/*
 * Holds one zone of the tile map: a grid of block values, its tile layers and the collision
 * polygons that Enemy reads through the tile engine's current zone. Map size is read from the
 * first layer, so reading it with no layers throws.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Utils;
using Engine;

namespace Vigilante
{
    public class TileZone
    {
        public int[,] blockStructure;
        public List<TileLayer> Layers = new List<TileLayer>();

        // For Creating objects/hulls
        public List<Polygon> CollisionHulls = new List<Polygon>();

        public TileZone() { }

        public TileZone(int[,] blockStructure)
        {
            this.blockStructure = blockStructure;
        }

        public void Update()
        {

        }

        public void Draw(SpriteBatch SB)
        {

        }

        public int MapWidth { get { return Layers[0].WidthInPixels; } }

        public int MapHeight { get { return Layers[0].HeightInPixels; } }
    }
}
