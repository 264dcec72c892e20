/*
 * Static handlers for the player's movement state machine, one for each Player.State, each taking
 * the shared Animation and the player. Each handler checks input or animation progress. On a
 * transition it sets player.currentState and switches the animation by name, choosing the armed or
 * unarmed variant from player.isArmed. Several checks in one handler can fire in the same call, so
 * a later transition overrides an earlier one.
 */
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Utils;

namespace Vigilante
{
    public class PlayerUpdates
    {
        public static void standingState(Animation animations, Player player)
        {
            // Transition to running state
            if (Input.IsKeyDown(Keys.A) || Input.IsKeyDown(Keys.D))
            {
                if (player.isArmed) animations.setCurrent("runGun", player.facing);
                else animations.setCurrent("walk", player.facing);
                player.currentState = Player.State.RUN;
            }

            // Transition to crouching state
            if (Input.IsKeyDown(Keys.LeftControl))
            {
                if (player.isArmed) animations.setCurrent("crouchGun", player.facing);
                else animations.setCurrent("crouchNoGun", player.facing);
                // Checked after the run check, so holding control together with A or D ends the
                // frame in CROUCH.
                player.currentState = Player.State.CROUCH;
            }

            // Transition to Drawing state
            if (Input.IsNewRightMousePress())
            {
                // Drawing plays the draw animation forward from frame 0, while holstering starts
                // at frame 5 and plays it backward; drawingState ends both directions.
                if (!player.isArmed)
                {
                    animations.setCurrent("draw", player.facing);
                    animations.current.isBackward = false;
                    player.currentState = Player.State.DRAW;
                }
                else
                {
                    animations.setCurrent("draw", player.facing);
                    // Frame 5 is the end frame that drawingState checks for when playing forward.
                    animations.cFrame = new Vector2(5, 0);
                    animations.current.isBackward = true;
                    player.currentState = Player.State.DRAW;
                }
            }

            // Jump is checked last, so it overrides any transition set above in the same frame.
            if (Input.IsNewPress(Keys.Space))
            {
                player.currentState = Player.State.STANDJUMP;
                animations.setCurrent("standjump", player.facing);
            }
        }

        public static void runningState(Animation animations, Player player)
        {

            // Transition back to standingState
            if (!Input.IsKeyDown(Keys.A) && !Input.IsKeyDown(Keys.D))
            {
                player.currentState = Player.State.STAND;
                if (!player.isArmed) animations.setCurrent("stand", player.facing);
                else animations.setCurrent("standGun", player.facing);
            }

            // Transition to crouching state
            if (Input.IsKeyDown(Keys.LeftControl))
            {
                if (player.isArmed) animations.setCurrent("crouchGun", player.facing);
                else animations.setCurrent("crouchNoGun", player.facing);
                player.currentState = Player.State.CROUCH;
            }

            // While running, a right click toggles isArmed at once, with no draw animation; the
            // animation is chosen from the state before the toggle.
            if (Input.IsNewRightMousePress())
            {
                if (!player.isArmed) animations.setCurrent("runGun", player.facing);
                else animations.setCurrent("walk", player.facing);
                player.isArmed = !player.isArmed;
            }

            if (Input.IsNewPress(Keys.Space))
            {
                // Jumping while running uses the long jump with state JUMP, while standing uses
                // STANDJUMP.
                player.currentState = Player.State.JUMP;
                animations.setCurrent("longjump", player.facing);
            }
        }

        public static void crouchingState(Animation animations, Player player)
        {

            // Once transition back to standing has completed, return to standing state
            if (animations.current.isBackward && animations.cFrame == Vector2.Zero)
            {
                animations.current.isBackward = false;
                player.currentState = Player.State.STAND;
                if (!player.isArmed) animations.setCurrent("stand", player.facing);
                else animations.setCurrent("standGun", player.facing);
            }

            if (Input.IsNewPress(Keys.Space))
            {

            }
        }

        public static void jumpingState(Animation animations, Player player)
        {
            // Land back to Standing State after landing
            if (animations.cSheet.isFinished && player.velocity.Y == 0)
            {
                player.currentState = Player.State.STAND;
                if (!player.isArmed) animations.setCurrent("stand", player.facing);
                else animations.setCurrent("standGun", player.facing);
            }

            // Trigger ledge grab
            foreach (Trigger trigger in Trigger.LedgeTriggers)
            {
                // Only ledge triggers on screen are tested.
                if (PlayState.camera.canSee(trigger))
                {
                    if (trigger.canTrigger(player))
                    {
                        // Snaps the player to the ledge, 15 below its location, and clears
                        // velocity so no leftover fall carries the player off it.
                        player.X = trigger.Location.X;
                        player.Y = trigger.Location.Y + 15;
                        player.velocity = Vector2.Zero;
                        animations.setCurrent("hang", player.facing);
                        player.currentState = Player.State.HANG;
                        // Returns after the first trigger that fires, so only one ledge is grabbed
                        // per frame.
                        return;
                    }
                }
            }
        }

        public static void hangingState(Animation animations, Player player)
        {
            // Transition to climb state
            if (Input.IsNewPress(Keys.W))
            {
                animations.setCurrent("climb", player.facing);
                player.currentState = Player.State.CLIMB;
            }

            // Transition back to standing
            if (Input.IsNewPress(Keys.S))
            {
                // S drops the player from the ledge to STAND without moving them.
                player.currentState = Player.State.STAND;
                if (!player.isArmed) animations.setCurrent("stand", player.facing);
                else animations.setCurrent("standGun", player.facing);
            }
        }

        public static void climbingState(Animation animations, Player player)
        {
            // Returns to STAND once the climb animation finishes; this handler does not move the
            // player.
            if (animations.cSheet.isFinished)
            {
                player.currentState = Player.State.STAND;
                if (!player.isArmed) animations.setCurrent("stand", player.facing);
                else animations.setCurrent("standGun", player.facing);
            }
        }

        public static void drawingState(Animation animations, Player player)
        {
            // A forward draw ends on frame X 5 and a backward holster ends at (0, 0); in either
            // case isArmed flips only here.
            if ((!animations.cSheet.isBackward && animations.cFrame.X == 5) ||
                (animations.cSheet.isBackward && animations.cFrame == Vector2.Zero))
            {
                player.isArmed = !player.isArmed;

                player.currentState = Player.State.STAND;
                if (!player.isArmed) animations.setCurrent("stand", player.facing);
                else animations.setCurrent("standGun", player.facing);
            }
        }

    }
}
