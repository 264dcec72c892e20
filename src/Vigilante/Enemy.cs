/*
 * Enemy that runs the base physics in every Update and thinks on every 100th update. It then
 * resolves collisions against the current zone's tile hulls and keeps itself inside the camera
 * limits. It looks for the player in a 500 by 100 rectangle placed by its facing. If the player is
 * inside, it faces the player and fires a bullet whose aim depends on a random accuracy roll;
 * otherwise it turns around. A health bar's drawn width follows currentHP.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Utils;
using Engine;
using Microsoft.Xna.Framework.Media;

namespace Vigilante
{
    public class Enemy : Character
    {
        BaseSprite health;
        Rectangle src;
        Vector2 healthPos;

        Rectangle viewRect;

        int updateCount = 0;

        Vector2 direction;

        /// <summary>
        /// Chance from 0.30 to 0.69 that a shot aims straight at the player.
        /// </summary>
        double accuracy;
        SoundEffect shootSFX;

        public Enemy() : base() { }

        public Enemy(Vector2 position)
            : base(position)
        {
            collisionHull = new Box(30, 50, position);
            collisionHull.Offset = new Vector2(0, 5);

            health = new BaseSprite(Game1.CM, "Images/enemyHealth", Vector2.Zero, new Vector2(100, 5));
            // src is the part of the health image that is drawn, and Update sets its width to
            // currentHP.
            src = new Rectangle(0, 0, (int)health.Width, (int)health.Height);

            viewRect = new Rectangle(0, 0, 500, 100);
            direction = Vector2.Zero;

            accuracy = new Random().Next(30,70);
            accuracy /= 100;

            shootSFX = Game1.CM.Load<SoundEffect>("Sounds/Shoot");
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(health.image, healthPos, src, Color.White);

            base.Draw(gameTime, spriteBatch);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Thinks on the first update and then on every 100th, because the count starts at 0.
            if (updateCount % 100 == 0)
                Think();
            updateCount++;

            UpdateCollision();

            if (FacingRight)
            {
                // Facing right, the rectangle starts two widths behind X and reaches forward;
                // facing left, it ends two widths past X. In both cases its bottom sits half a
                // height below Y.
                viewRect.Location = new Point((int)(X - Width*2), (int)(Y - viewRect.Height + Height/2));
            }
            else if (FacingLeft)
            {
                viewRect.Location = new Point((int)(X - viewRect.Width + Width * 2), (int)(Y - viewRect.Height + Height / 2));
            }

            // UPDATE HEALTH BAR
            src.Width = currentHP;
            // Centres the bar on X and places it 5 units above the top of the body.
            healthPos = new Vector2
                (X - health.Width / 2,
                Y - Height / 2 - 5);

            //Gravity
            Position.Y += velocity.Y;
        }

        private void Think()
        {
            if (!PlayState.player.isDead)
            {
                if (canSee(PlayState.player))
                {
                    shoot();
                    if (PlayState.player.X >= X) facing = Facing.RIGHT;
                    else facing = Facing.LEFT;
                }
                else
                {
                    // Without sight of the player, the enemy flips its facing on each think and so
                    // sweeps its view both ways.
                    if (FacingRight) facing = Facing.LEFT;
                    else facing = Facing.RIGHT;
                }
            }
        }

        private void UpdateCollision()
        {
            foreach (Polygon poly in PlayState.tileEngine.CurrentZone.CollisionHulls)
            {
                // The bounding box acts as a quick filter before the separating-axis push-out.
                if (boundingBox.contains(poly))
                {
                    Position += SATCollision.resolution(collisionHull, poly);
                    // Vertical speed is zeroed while the hull still touches after the push-out, so
                    // gravity does not build up during contact.
                    if (SATCollision.isCollision(collisionHull, poly))
                        velocity.Y = 0;

                    if (FacingRight)
                    {
                        collisionHull.Location = Position + collisionHull.Offset;
                    }
                    else
                    {
                        collisionHull.Location = Position + new Vector2(-collisionHull.Offset.X, collisionHull.Offset.Y);
                    }
                }
            }

            boundingBox.Location = Position;

            CheckBounds();
        }

        private void CheckBounds()
        {
            // Keeps the enemy 30 units inside each edge of the camera limits; Limits must have a
            // value, or .Value throws.
            X = MathHelper.Clamp(X, PlayState.camera.Limits.Value.Left + 30, PlayState.camera.Limits.Value.Right - 30);
            Y = MathHelper.Clamp(Y, PlayState.camera.Limits.Value.Top + 30, PlayState.camera.Limits.Value.Bottom - 30);
        }

        private void shoot()
        {
            Vector2 direction = Vector2.Zero;
            Vector2 target = PlayState.player.Position - Position;


            Random random = new Random();
            
            // A hit aims at the exact offset; a miss adds 10 to 29 units with a random sign on
            // each axis.
            if (random.NextDouble() <= accuracy) direction = target;
            else
            {
                bool xNeg = random.Next(0, 2) > 0;
                bool yNeg = random.Next(0, 2) > 0;

                direction.X = target.X + (xNeg ? -random.Next(10, 30) : random.Next(10, 30));
                direction.Y = target.Y + (yNeg ? -random.Next(10, 30) : random.Next(10, 30));
            }

            // Pan is the enemy's offset from the view centre divided by half the viewport width,
            // clamped to -1..1; 400 units right of centre on an 800-wide screen gives 1.
            float pan = (X - (PlayState.camera.Position.X + PlayState.camera.Origin.X)) / (Game1.GD.Viewport.Width / 2);
            if (pan > 1) pan = 1;
            if (pan < -1) pan = -1;

            shootSFX.Play(1f, 0f, pan);
            new Bullet(Vector2.Normalize(direction), this);
        }

        public bool canSee(GameObject target)
        {
            // Tests only the point half a width left of and half a height above the target's X and
            // Y, not a full overlap.
            return viewRect.Contains(new Point((int)(target.X - target.Width / 2), (int)(target.Y - target.Height / 2)));
        }

        private Vector2 Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value == Vector2.Zero ? Vector2.Zero : Vector2.Normalize(value);
            }
        }

        public override float Width
        {
            get
            {
                // Size follows the current animation sheet when there is one, so the view
                // rectangle and the health bar track the frame in use.
                if (animations.cSheet == null) return defaultSprite.Width;
                else return animations.cSheet.Width;
            }
        }

        public override float Height
        {
            get
            {
                if (animations.cSheet == null) return defaultSprite.Height;
                else return animations.cSheet.Height;
            }
        }
    }
}
