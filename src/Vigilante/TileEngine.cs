using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Vigilante
{
    /// <summary>
    /// This holds all of the tiles and assists in drawing the tiles
    /// </summary>
    public class TileEngine : Engine.GameObject
    {
        private TileZone currentZone;
        
        public TileEngine()
        {
        }

        /// <summary>
        /// Allows for changing the zone which also allows for different layers
        /// </summary>
        public TileZone CurrentZone
        {
            get { return currentZone; }
            set 
            {
                if (value != null)
                    currentZone = value;
            }
        }

        /// <summary>
        /// Overriden Draw method that draws all layers of the zones
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="spriteBatch"></param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (currentZone != null)
            {
                foreach (TileLayer layer in currentZone.Layers)
                {
                    layer.Draw(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Overriden Update, used solely for animations activated by the player
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
        }
    }
}
