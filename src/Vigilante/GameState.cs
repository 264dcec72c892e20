/*
 * Base screen whose empty Update and Draw hooks derived screens such as the menus override.
 */
namespace Vigilante
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class GameState
    {
        public virtual void Update(GameTime GT)
        {

        }

        public virtual void Draw(GameTime GT, SpriteBatch SB)
        {

        }
    }
}
