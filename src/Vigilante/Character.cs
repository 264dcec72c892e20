/*
 * Base character with a sprite or animation, per-frame physics, magazines of ammunition and
 * regenerating health. Update derives per-frame gravity from the elapsed time and handles death,
 * animation and healing only while the camera can see the character; gravity, speed capping and
 * movement by velocity run every frame regardless. At zero or less HP the character is removed
 * from PlayState.UpdateList, or restored from the checkpoint if it is the Player. Facing is stored
 * as the horizontal flip of whichever sprite is in use.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Engine;

namespace Vigilante
{
    public class Character : GameObject
    {
        public enum Facing { LEFT, RIGHT }

        protected BaseSprite defaultSprite;

        public Animation animations;

        public Box boundingBox;

        public float speedLimit;
        public float gravity;
        public float frameRate;
        public float dy;
        public Vector2 velocity;
        public Vector2 acceleration;

        public int magSize;
        public int numMags;
        /// <summary>
        /// Magazine is a value type, so currentMag holds a copy of a list entry; changing its ammo
        /// leaves the list unchanged.
        /// </summary>
        public struct Magazine { public int ammo; }
        public List<Magazine> magazines;
        public Magazine currentMag;

        protected int shootTimer;
        public int shootSpeed;
        protected int reloadTimer;
        public int reloadSpeed;

        protected bool reloaded;

        public int currentHP;
        public int maxHP;
        public int recoveryRate;

        private int recoverTimer;

        public Character() : base() { }

        public Character(Vector2 position) : base()
        {
            Position = position;
            defaultSprite = new BaseSprite(Game1.CM, "Images/StandGunEnemy", Vector2.Zero, new Vector2(60));
            collisionHull = new Box(defaultSprite.Width, defaultSprite.Height, Position);

            speedLimit = 10;
            acceleration = Vector2.Zero;
            dy = 0;

            // The bounding box is one unit larger than the collision hull on each axis; Enemy
            // tests it against tile hulls before resolving collisions.
            boundingBox = new Box(new Vector2(collisionHull.Width + 1, collisionHull.Height + 1), position);

            magSize = 18;
            numMags = 5;
            magazines = new List<Magazine>();
            for (int i = 0; i < numMags; i++)
            {
                Magazine mag = new Magazine();
                mag.ammo = magSize;
                magazines.Add(mag);
            }

            // This must come after the list is filled, because it reads magazines[0].
            setCurrentMag();

            shootTimer = 0;
            shootSpeed = 20;

            reloadSpeed = 100;
            reloadTimer = reloadSpeed;

            reloaded = false;

            maxHP = 100;
            currentHP = maxHP;
            recoveryRate = 50;
            recoverTimer = 0;

            animations = new Animation(this);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Falls back to the default sprite when the animation reports that it drew nothing.
            if (!animations.Draw(gameTime, spriteBatch))
            {
                defaultSprite.Draw(gameTime, spriteBatch);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // At 60 frames per second, frameRate is 60, so gravity is 9.806/3600, about 0.0027.
            frameRate = (1 / (float)gameTime.ElapsedGameTime.TotalSeconds);
            gravity = (9.806f * (1 / frameRate)) * (1 / frameRate); //9.806 represents the Acceleration due to gravity

            if (PlayState.camera.canSee(this))
            {
                if (currentHP <= 0)
                {
                    // if the player dies, restore state
                    if (this is Player)
                    {
                        PlayState.cCheckPoint.restore(this as Player);
                    }
                    else
                    {
                        PlayState.UpdateList.Remove(this);
                    }
                }
                else
                {
                    if (!animations.Update(gameTime))
                    {
                        // Centres the default sprite on X and Y, so Position acts as the sprite's
                        // centre here.
                        defaultSprite.Position = new Vector2(X - defaultSprite.Width / 2, Y - defaultSprite.Height / 2);
                    }

                    if (currentHP < maxHP)
                    {
                        recoverTimer++;
                        // With recoveryRate 50, one HP is healed every 50 counted frames while the
                        // character is visible and hurt.
                        if (recoverTimer % recoveryRate == 0) CharUtils.heal(this, 1);
                        // The timer resets once health is full, so the next healing run starts
                        // from zero.
                        if (currentHP >= maxHP) recoverTimer = 0;
                    }
                }
            }
            // DONT ACCUMULATE GRAVITY IF PLAYER IS HANGING
            if (!(this is Player) || !(this as Player).Climbing && !(this as Player).Hanging)
            {
                // Scaling by 30 adds about 0.082 to vertical speed per frame at 60 fps.
                if (!PlayState.isNoGravity) velocity.Y += gravity * 30;
            }
            // Each axis is capped separately at speedLimit, and the sign of the speed is kept.
            if (Math.Abs(velocity.Y) > speedLimit) velocity.Y = velocity.Y > 0 ? speedLimit : -speedLimit;
            if (Math.Abs(velocity.X) > speedLimit) velocity.X = velocity.X > 0 ? speedLimit : -speedLimit;

            Position += velocity;

            if (this is Player)
            {
                // The player sets the level's exit flag by reaching the box with X from 0 to 64
                // and Y from 64 to 128.
                if ((X <= 64 && X >= 0) && (Y >= 64 && Y <= 128))
                {
                    PlayState.isExit = true;
                }
            }
        }

        public Facing facing
        {
            get
            {
                if (animations.cSheet != null)
                {
                    // No flip reads as right; any other effect reads as left.
                    return animations.cSheet.spriteEffect == SpriteEffects.None ? Facing.RIGHT : Facing.LEFT;
                }
                else
                {
                    return defaultSprite.spriteEffect == SpriteEffects.None ? Facing.RIGHT : Facing.LEFT;
                }
            }
            set
            {
                if (animations.cSheet != null)
                {
                    animations.cSheet.spriteEffect = value == Facing.RIGHT ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
                }
                else
                {
                    defaultSprite.spriteEffect = value == Facing.RIGHT ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
                }
            }
        }

        public bool FacingRight { get { return facing == Facing.RIGHT; } }

        public bool FacingLeft { get { return facing == Facing.LEFT; } }

        public void setCurrentMag()
        {
            // Copies the first magazine; an empty list throws.
            currentMag = magazines[0];
        }

        public Vector2 corner
        {
            get { return new Vector2(X - Width, Y - Height); }
        }
    }
}
