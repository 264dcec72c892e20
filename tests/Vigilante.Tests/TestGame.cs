using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Vigilante.Tests
{
    /// <summary>
    /// The real Game1, started once for every test and stepped by hand at 60 updates a second
    /// </summary>
    public class TestGame : Game1
    {
        static TestGame game;
        // The list of held keys that Keyboard.GetState reads, made when the game starts
        static List<Keys> keys;
        TimeSpan total;

        public static GameState FirstState;
        public static MediaState FirstSong;

        public static TestGame Get()
        {
            if (game == null)
            {
                game = new TestGame();
                game.RunOneFrame();
                FirstState = game.State;
                FirstSong = MediaPlayer.State;
                keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            }
            return game;
        }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public GameState State { get { return Field<GameState>(stateManager, "currentState"); } }

        public static Player P { get { return PlayState.player; } }

        public void Step(int updates = 1)
        {
            for (int i = 0; i < updates; i++)
            {
                total += TimeSpan.FromSeconds(1 / 60.0);
                Update(new GameTime(total, TimeSpan.FromSeconds(1 / 60.0)));
            }
        }

        /// <summary>
        /// Steps until the condition holds, at most max updates; tells whether it came to hold
        /// </summary>
        public bool Until(Func<bool> condition, int max = 600)
        {
            for (int i = 0; i < max; i++)
            {
                if (condition())
                    return true;
                Step();
            }
            return condition();
        }

        public Color[] DrawFrame()
        {
            Draw(new GameTime(total, TimeSpan.FromSeconds(1 / 60.0)));
            Color[] screen = new Color[800 * 480];
            GraphicsDevice.GetBackBufferData(screen);
            return screen;
        }

        public void Hold(params Keys[] held)
        {
            keys.Clear();
            keys.AddRange(held);
        }

        /// <summary>
        /// Holds the keys for one update and lets them go on the next
        /// </summary>
        public void Press(params Keys[] pressed)
        {
            Hold(pressed);
            Step();
            Hold();
            Step();
        }

        /// <summary>
        /// Clicks a mouse button through the X server, aiming at a point of the window; the warp
        /// is what makes the new button state show
        /// </summary>
        public void Click(int button, Vector2 world)
        {
            MouseButton("mousedown", button, world);
            Step();
            MouseButton("mouseup", button, world);
            Step();
        }

        void MouseButton(string action, int button, Vector2 world)
        {
            Process.Start("xdotool", action + " " + button).WaitForExit();
            Aim(world);
        }

        /// <summary>
        /// Puts the mouse over a point of the level
        /// </summary>
        public void Aim(Vector2 world)
        {
            Vector2 screen = world - PlayState.camera.Position;
            Mouse.SetPosition((int)screen.X, (int)screen.Y);
        }

        /// <summary>
        /// A fresh main menu, as Game1.Initialize makes it
        /// </summary>
        public void Menu()
        {
            Hold();
            stateManager.cStateName = GameStateManager.StateName.MENU;
            stateManager.setCurrentState(new MainMenuState());
            Step();
        }

        public void NewGame()
        {
            Menu();
            Press(Keys.Enter);
            Step(30);
        }

        public void Arm()
        {
            Until(() => P.Standing, 10);
            Click(3, P.Position + new Vector2(100, -7));
            Until(() => P.isArmed && P.Standing, 60);
        }

        /// <summary>
        /// From the start, through the tunnel into the shaft and up its right wall onto the plateau
        /// </summary>
        public void ClimbOutOfShaft()
        {
            Hold(Keys.D);
            Until(() => P.X > 880, 200);
            HangAndClimb();
        }

        /// <summary>
        /// From the plateau, a long jump to the left that ends hanging from the step across the shaft
        /// </summary>
        public void LongJumpLeft()
        {
            Hold(Keys.A);
            Step(3);
            Hold(Keys.A, Keys.Space);
            Step();
            Hold(Keys.A);
            Until(() => P.Hanging, 60);
            Hold();
        }

        /// <summary>
        /// Up the step to the left of the player
        /// </summary>
        public void ClimbLeft()
        {
            Hold(Keys.A);
            Step(15);
            HangAndClimb();
        }

        /// <summary>
        /// Stops at the wall, jumps to hang from the ledge on it and climbs on top
        /// </summary>
        void HangAndClimb()
        {
            Hold();
            Step(5);
            Press(Keys.Space);
            Until(() => P.Hanging, 30);
            Press(Keys.W);
            Until(() => P.Standing, 300);
        }
    }
}
