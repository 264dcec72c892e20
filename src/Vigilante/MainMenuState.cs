/*
 * Shows a main menu with three buttons stacked 60 pixels apart and a cursor sprite that moves
 * between their Y positions. Update moves the cursor with W/S or the arrow keys. On Enter it
 * switches the state manager to the screen whose button shares the cursor's Y. The menu song plays
 * on repeat, and a static flag shared by every instance keeps a return from the About or
 * Instructions screens from restarting it. Starting a game stops the song and clears that flag.
 */
using Engine;
using Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Vigilante
{
    public class MainMenuState : GameState
    {
        private BaseSprite menuImg;
        private BaseSprite cursor;
        private BaseSprite newGame;
        private BaseSprite instructions;
        private BaseSprite about;
        private Song menuSong;

        private static bool menuSongPlaying = false;

        public MainMenuState()
        {
            menuImg = new BaseSprite(Game1.CM, "Menus/mainMenuBG", Vector2.Zero, new Vector2(800, 480));
            newGame = new BaseSprite(Game1.CM, "Menus/newGameBtn", new Vector2(250, 200), new Vector2(147, 50));
            instructions = new BaseSprite(Game1.CM, "Menus/instructionsBtn", new Vector2(325, 260), new Vector2(150, 50));
            about = new BaseSprite(Game1.CM, "Menus/aboutBtn", new Vector2(325, 320), new Vector2(147, 50));
            cursor = new BaseSprite(Game1.CM, "Menus/menuCursor", new Vector2(322, 200), new Vector2(155, 50));

            menuSong = Game1.CM.Load<Song>("Music/menu");

            MediaPlayer.Volume = 1f;
            MediaPlayer.IsRepeating = true;
            if(!menuSongPlaying)
                MediaPlayer.Play(menuSong);
            menuSongPlaying = true;
        }

        public override void Update(GameTime GT)
        {
            // Down Arrow Key  && tells if its a new press
            if (Input.IsNewPress(Keys.S) || Input.IsNewPress(Keys.Down))
            {
                // Movement stops at the last button: the cursor goes from 200 to 260 to 320 and no
                // further.
                if (cursor.Y < about.Y)
                    cursor.Y += 60;
            }

            // Up Arrow Key  && tells if its a new press
            if (Input.IsNewPress(Keys.W) || Input.IsNewPress(Keys.Up))
            {
                if (cursor.Y > newGame.Y)
                    cursor.Y -= 60;
            }

            // Enter
            if (Input.IsNewPress(Keys.Enter))
            {
            
               // Exact float equality works because the cursor only ever holds 200, 260 or 320.
               // The checks are separate ifs, but only one can match since the cursor does not
               // move here.
               if(cursor.Y == newGame.Y)
               {
                   Game1.stateManager.setCurrentState(new PlayState());
                   // The label is set to LOAD at this point; PLAY is not assigned here.
                   Game1.stateManager.cStateName = GameStateManager.StateName.LOAD;
                   MediaPlayer.Stop();
                   menuSongPlaying = false;
               }

               if(cursor.Y == instructions.Y)
               {
                   Game1.stateManager.setCurrentState(new InstructionsState());
                   Game1.stateManager.cStateName = GameStateManager.StateName.INSTRUCT;
               }

               if (cursor.Y == about.Y)
               {
                   Game1.stateManager.setCurrentState(new AboutState());
                   Game1.stateManager.cStateName = GameStateManager.StateName.ABOUT;
               }
            }
        }

        public override void Draw(GameTime GT, SpriteBatch SB)
        {
            SB.Begin();
            menuImg.Draw(GT, SB);
            newGame.Draw(GT, SB);
            instructions.Draw(GT, SB);
            about.Draw(GT, SB);
            cursor.Draw(GT, SB);
            SB.End();
        }
    }
}
