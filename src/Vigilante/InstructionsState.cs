using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Vigilante {
    public class InstructionsState : GameState {

        Engine.BaseSprite menuImg;
       public InstructionsState()  
        {
            menuImg = new Engine.BaseSprite(Game1.CM, "Menus/instructionsMenu", Vector2.Zero, new Vector2(800, 480));
        }

        public override void Update(GameTime GT)
        {
            if (Utils.Input.IsNewPress(Keys.Escape))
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
