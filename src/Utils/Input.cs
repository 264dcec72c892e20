/*
 * Polls the keyboard, mouse and four gamepads, keeping the previous and current state of each.
 * Comparing the two lets queries tell a new press or release from a held key or button. Update
 * must run once per frame before any query, because calling it twice in one frame makes the
 * previous state equal the current one and hides new presses. All members are static and the class
 * is abstract, so it is never instantiated.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Vigilante;

namespace Utils
{
    /// <summary>
    /// A class to manage keyboard functions, and Xbox Controller functions
    /// </summary>
    public abstract class Input
    {

        /// <summary>
        /// The c prefix holds this frame's state and p holds last frame's. Before the first Update
        /// both are defaults, so nothing reads as newly pressed.
        /// </summary>
        static KeyboardState cKeyboard, pKeyboard;
        static MouseState cMouse, pMouse;
        public static Vector2 mousePos;

        static GamePadState cControler1, pControler1, cControler2, pControler2,
            cControler3, pControler4, cControler4, pControler3;

        /// <summary>
        /// Update the states of keyboards and controllers 1-4
        /// </summary>
        public static void Update()
        {
            // The previous state is saved before polling because the queries compare the two.
            pKeyboard = cKeyboard;
            cKeyboard = Keyboard.GetState();

            pMouse = cMouse;
            cMouse = Mouse.GetState();

            if (PlayState.camera != null)
            {
                // Adding the camera position turns screen coordinates into world coordinates;
                // without a camera the raw screen position is kept.
                mousePos = new Vector2(Mouse.GetState().X + PlayState.camera.Position.X, Mouse.GetState().Y + PlayState.camera.Position.Y);
            }
            else
                mousePos = new Vector2(Mouse.GetState().X, Mouse.GetState().Y);



            // Each gamepad state is shifted the same way for players one to four.
            pControler1 = cControler1;
            cControler1 = GamePad.GetState(PlayerIndex.One);
            pControler2 = cControler2;
            cControler2 = GamePad.GetState(PlayerIndex.Two);
            pControler3 = cControler3;
            cControler3 = GamePad.GetState(PlayerIndex.Three);
            pControler4 = cControler4;
            cControler4 = GamePad.GetState(PlayerIndex.Four);


        }

        /// <summary>
        /// Returns whether key has been newly pressed
        /// </summary>
        /// <param name="key"> Keyboard Input </param>
        public static bool IsNewPress(Keys key)
        {
            // True only on the frame the key goes down; while it is held, this returns false from
            // the next Update on.
            return cKeyboard.IsKeyDown(key) && pKeyboard.IsKeyUp(key);
        }

        /// <summary>
        /// Returns whether key has been newly released
        /// </summary>
        public static bool IsNewKeyRelease(Keys key)
        {
            return cKeyboard.IsKeyUp(key) && pKeyboard.IsKeyDown(key);
        }

        /// <summary>
        /// Returns whether key is being held down
        /// </summary>
        public static bool IsKeyDown(Keys key)
        {
            return cKeyboard.IsKeyDown(key);
        }

        /// <summary>
        /// Returns whether key has has been let go
        /// </summary>
        public static bool IsKeyUp(Keys key)
        {
            return cKeyboard.IsKeyUp(key);
        }

        public static bool IsNewLeftMousePress()
        {
            // Same edge test for the left button, using the states saved in Update rather than a
            // fresh poll.
            return cMouse.LeftButton == ButtonState.Pressed && pMouse.LeftButton == ButtonState.Released;
        }

        public static bool IsNewRightMousePress()
        {
            return cMouse.RightButton == ButtonState.Pressed && pMouse.RightButton == ButtonState.Released;
        }

    }
}
