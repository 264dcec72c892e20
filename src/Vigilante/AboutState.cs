/*
 * Shows a full-screen about image and, on a fresh Escape press, returns to a newly built main
 * menu.
 */
using Engine;
using Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Vigilante
{
    public class AboutState : GameState
    {
        private BaseSprite menuImg;
        public AboutState()
        {
            menuImg = new BaseSprite(Game1.CM, "Menus/aboutMenu", Vector2.Zero, new Vector2(800, 480));
        }

        public override void Update(GameTime GT)
        {
            // The main menu's song flag is static and still set, so the new MainMenuState does not
            // restart the music.
            if (Input.IsNewPress(Keys.Escape))
                Game1.stateManager.setCurrentState(new MainMenuState());
        }

        public override void Draw(GameTime GT, SpriteBatch SB)
        {
            SB.Begin();
            menuImg.Draw(GT, SB);
            SB.End();
        }
    }
}
