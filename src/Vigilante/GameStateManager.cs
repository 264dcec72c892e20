/*
 * Holds the single active screen and forwards each frame's Update and Draw to it, doing nothing
 * until setCurrentState supplies one. cStateName is only a label that callers set themselves.
 */
namespace Vigilante
{
    using Engine;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Media;

    public class GameStateManager
    {
        public enum StateName { LOAD, PLAY, MENU, INSTRUCT, ABOUT }
        private GameState currentState;
        public StateName cStateName;
        public GameStateManager()
        {
        }

        public void Update(GameTime GT)
        {
            if (currentState != null)
                currentState.Update(GT);
        }

        public void Draw(GameTime GT, SpriteBatch SB)
        {
            if (currentState != null)
                currentState.Draw(GT, SB);
        }

        /// <summary>
        /// A null argument is ignored, leaving the current screen in place.
        /// </summary>
        public void setCurrentState(GameState state)
        {
            if (state != null)
                currentState = state;
        }
        
    }
}
