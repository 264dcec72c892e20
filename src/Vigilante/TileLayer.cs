/*
 * Holds one layer of a level as a grid of block-structure indices stored as map[row, column], plus
 * the tile sheets used to draw it. Tile size lives in static fields shared by every layer and by
 * BlockStructure, so the last layer constructed with a tile size sets it for all.
 * LoadBlockStructure hands the grid to the BlockStructure loaders to build collision, spawns and
 * triggers. Draw culls to the camera's tile range, maps each cell through Zone1.blockStr to a
 * sheet cell and draws it faded by Alpha.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Vigilante
{
    public class TileLayer
    {
        private float alpha = 1f;
        private Vector2 parallax;
        public int[,] map;
        /// <summary>
        /// The constructor below writes these fields directly, so only TileWidth and TileHeight
        /// clamp the size to 20 through 100.
        /// </summary>
        public static int tW;
        public static int tH;

        private List<Texture2D> tileTextures = new List<Texture2D>();

        public float Alpha {
            get { return alpha; }
            set { alpha = MathHelper.Clamp(value, 0f, 1f); }
        }

        public static int TileWidth {
            get { return tW; }
            set { tW = (int)MathHelper.Clamp(value, 20, 100); }
        }

        public static int TileHeight {
            get { return tH; }
            set { tH = (int)MathHelper.Clamp(value, 20, 100); }
        }
        
        public TileLayer(int width, int height)
        {
            // Build a map with these dimensions;
            map = new int[height, width];
        }

        /// <summary>
        /// Clone copies the int grid, so later edits to the caller's array do not reach this layer.
        /// </summary>
        public TileLayer(int[,] existingMap, Vector2 parallax)
        {
            // Make a copy of the given map.
            map = (int[,])existingMap.Clone();
            this.parallax = parallax;
        }

        public TileLayer(int[,] mappyArray, string tileSheetAsset, Vector2 parallax, Point tileSize) : this(mappyArray, parallax)
        {
            this.LoadTileTextures(new string[] {tileSheetAsset});
            tW = tileSize.X;
            tH = tileSize.Y;
        }
        
        public void LoadTileTextures(params string[] assetNames)
        {
            foreach (string name in assetNames)
            {
                Texture2D aTexture = Game1.CM.Load<Texture2D>(name);
                tileTextures.Add(aTexture);
            }
        }

        public void LoadBlockStructure(int[,] blockStructure)
        {
            BlockStructure.LoadCollision(this, blockStructure);
            BlockStructure.LoadPlayer(this, blockStructure);
            BlockStructure.LoadEnemies(this, blockStructure);
            BlockStructure.LoadTriggers(this, blockStructure);
        }

        public void Update()
        {
        }
        
        public void Draw(SpriteBatch SB)
        {
            // The view matrix comes from the camera with this layer's parallax factor.
            SB.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, null, null, null, null, PlayState.camera.GetViewMatrix(parallax));

            Point min = PlayState.camera.min;
            Point max = PlayState.camera.max;
            // With demoTiles on, the range shrinks by one tile on each side so the culling shows
            // on screen.
            if (PlayState.demoTiles)
            {
                min.X++;
                min.Y++;
                max.X--;
                max.Y--;    // only draw visible tiles
            }
            
            int mapWidth = map.GetLength(1);
            int mapHeight = map.GetLength(0);
            // Clamping keeps the camera's tile range inside the grid, so map indexing cannot go
            // out of bounds.
            min.X = Math.Max(min.X, 0);
            min.Y = Math.Max(min.Y, 0);
            max.X = Math.Min(max.X, mapWidth);
            max.Y = Math.Min(max.Y, mapHeight);
            // Tiles are drawn only from the first loaded sheet.
            Texture2D aTileSheet = tileTextures[0];

            for(int x = min.X; x < max.X; x++)
            {
                for(int y = min.Y; y < max.Y; y++)
                {
                    int tileIndex = Zone1.blockStr[map[y, x], 0];
                    if (tileIndex == 0)
                        continue; // Do not draw anything for the '0' index. Available to set as Empty Space

                    int tilesPerRow = aTileSheet.Width / tW;
                    int tilesPerColumn = aTileSheet.Height / tH;

                    // Sheet cells are numbered row by row: a 320-pixel-wide sheet with tW 64 holds
                    // 5 per row, so index 7 is column 2, row 1, with source (128, 64).
                    int col = tileIndex % tilesPerRow;
                    int row = tileIndex / tilesPerRow;

                    SB.Draw(aTileSheet, new Rectangle(x * tW - (int)PlayState.camera.Position.X, y * tH - (int)PlayState.camera.Position.Y, tW, tH), new Rectangle(col*tW, row*tH, tW, tH), new Color(new Vector4(alpha, alpha, alpha, alpha)));
                }
            }
            SB.End();
        }

        public int WidthInPixels {
            get { return map.GetLength(1) * tW; }
        }

        public int HeightInPixels {
            get { return map.GetLength(0) * tH; }
        }

        public void printTextureList()
        {
            for(int i = 0; i < tileTextures.Count; i++)
            {
                Console.WriteLine("[" + i + "]: " + tileTextures[i].Name);
            }
        }
    }
}
