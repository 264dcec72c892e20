/*
 * Narrows a trigger so it also depends on the direction the player faces.
 */
using Microsoft.Xna.Framework;

namespace Vigilante
{
    public class LedgeTrigger : Trigger
    {

        public enum Facing
        {
            LEFT,
            RIGHT
        }

        public Facing myFacing;

        public LedgeTrigger()
        {
        }

        public LedgeTrigger(Vector2 dimensions, Vector2 center, Facing facing)
            : base(dimensions, center)
        {
            myFacing = facing;
        }

        /// <summary>
        /// Passes only when the base check passes and the player faces against this ledge's facing:
        /// a RIGHT ledge needs a left-facing player, and a LEFT ledge a right-facing one.
        /// </summary>
        public override bool canTrigger(Player t)
        {
            if (base.canTrigger(t))
            {
                if (myFacing == Facing.RIGHT && t.FacingLeft)
                    return true;
                else if (myFacing == Facing.LEFT && t.FacingRight)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
    }
}
