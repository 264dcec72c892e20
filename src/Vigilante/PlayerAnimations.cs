using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Vigilante
{
    public class PlayerAnimations
    {
        //adds all animations that the player has
        public static void addAnimations(Animation animations, Vector2 position)
        {
            animations.add("walk", new Engine.SpriteSheet(Game1.CM, "Animations/RunNoGun", position, new Vector2(60),
                new Vector2(360, 180), Color.White, 40), new Box(20, 50, position), true, new Vector2(-5, 3));

            animations.add("stand", new Engine.SpriteSheet(Game1.CM, "Images/StandNoGun",
                position, new Vector2(60), new Vector2(60)), new Box(20, 50, new Vector2(20)), false, new Vector2(0, 5));
            animations.add("standGun", new Engine.SpriteSheet(Game1.CM, "Images/StandGun0",
                position, new Vector2(60), new Vector2(60)), new Box(20, 50, new Vector2(20)), false, new Vector2(0, 5));
            animations.add("standGun23", new Engine.SpriteSheet(Game1.CM, "Images/StandGun23",
                position, new Vector2(60), new Vector2(60)), new Box(20, 50, new Vector2(20)), false, new Vector2(0, 5));
            animations.add("standGun45", new Engine.SpriteSheet(Game1.CM, "Images/StandGun45",
                position, new Vector2(60), new Vector2(60)), new Box(20, 50, new Vector2(20)), false, new Vector2(0, 5));
            animations.add("standGun315", new Engine.SpriteSheet(Game1.CM, "Images/StandGun315",
                position, new Vector2(60), new Vector2(60)), new Box(20, 50, new Vector2(20)), false, new Vector2(0, 5));
            animations.add("standGun338", new Engine.SpriteSheet(Game1.CM, "Images/StandGun338",
                position, new Vector2(60), new Vector2(60)), new Box(20, 50, new Vector2(20)), false, new Vector2(0, 5));

            animations.add("longjump", new Engine.SpriteSheet(Game1.CM, "Animations/Jump", position, new Vector2(60),
                new Vector2(300, 180), Color.White, 50), new Box(15, 50, position), false, new Vector2(-10, 3));

            animations.add("crouchNoGun", new Engine.SpriteSheet(Game1.CM, "Animations/CrouchNoGun", position, new Vector2(60),
                new Vector2(360, 60), Color.White, 30), new Box(20, 25, position), false, new Vector2(4, 17));
            animations.add("crouchGun", new Engine.SpriteSheet(Game1.CM, "Animations/CrouchGun", position, new Vector2(60),
                new Vector2(360, 60), Color.White, 30), new Box(20, 25, position), false, new Vector2(4, 17));

            animations.add("standjump", new Engine.SpriteSheet(Game1.CM, "Animations/StandJump", position, new Vector2(60),
                new Vector2(360, 180), Color.White, 10), new Box(20, 60, position), false);

            animations.add("climb", new Engine.SpriteSheet(Game1.CM, "Animations/Climb", position, new Vector2(60),
                new Vector2(360, 240), Color.White, 100), new Box(10, 60, position));

            animations.add("draw", new Engine.SpriteSheet(Game1.CM, "Animations/DrawGun", position, new Vector2(60),
                new Vector2(360, 60), Color.White, 50), new Box(20, 50, new Vector2(20)), false, new Vector2(0, 5));

            animations.add("runGun", new Engine.SpriteSheet(Game1.CM, "Animations/RunGun0", position, new Vector2(60),
                new Vector2(360, 180), Color.White, 40), new Box(30, 50, position), true, new Vector2(-10, 3));
            animations.add("runGun23", new Engine.SpriteSheet(Game1.CM, "Animations/RunGun23", position, new Vector2(60),
                new Vector2(360, 180), Color.White, 40), new Box(30, 50, position), true, new Vector2(-10, 3));
            animations.add("runGun45", new Engine.SpriteSheet(Game1.CM, "Animations/RunGun45", position, new Vector2(60),
                new Vector2(360, 180), Color.White, 40), new Box(30, 50, position), true, new Vector2(-10, 3));
            animations.add("runGun315", new Engine.SpriteSheet(Game1.CM, "Animations/RunGun315", position, new Vector2(60),
                new Vector2(360, 180), Color.White, 40), new Box(30, 50, position), true, new Vector2(-10, 3));
            animations.add("runGun338", new Engine.SpriteSheet(Game1.CM, "Animations/RunGun338", position, new Vector2(60),
                new Vector2(360, 180), Color.White, 40), new Box(30, 50, position), true, new Vector2(-10, 3));

            animations.add("hang", new Engine.SpriteSheet(Game1.CM, "Animations/Hang", position, new Vector2(60),
                new Vector2(60), Color.White, 1), new Box(10, 60, position));
        }
    }
}
