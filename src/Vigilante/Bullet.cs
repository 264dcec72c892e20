/*
 * Spawns a small projectile at its shooter and moves it a fixed distance along a direction every
 * update. It stops on the first wall hull or non-shooter object it overlaps, and it hurts any
 * character it hits. The constructor adds the bullet to PlayState.UpdateList, and Update removes
 * it again on a hit or when it leaves the camera limits. Each test uses two shapes: boundingBox,
 * enlarged by speed, is the cheap first check, and collisionHull is used for the exact SAT check.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Engine;
using Vigilante;
using Utils;


namespace Vigilante
{
    /// <summary>
    /// This class is the bullet class. It initializes a bullet that will head towards a specific place on the map and damages and Character it hits.
    /// </summary>
    public class Bullet : BaseSprite
    {
        /// <summary>
        /// Distance moved per update in units of direction. It is not scaled by elapsed time, so
        /// the bullet covers more ground per second at higher update rates.
        /// </summary>
        public float speed;
        private Vector2 direction;
        /// <summary>
        /// Broad-phase box, larger than the bullet by speed on each axis, so that anything the
        /// bullet might reach this step passes the cheap test before the SAT check.
        /// </summary>
        private Box boundingBox;
        /// <summary>
        /// Kept so the bullet never collides with or damages the character that fired it.
        /// </summary>
        private Character myShooter;
        /// <summary>
        /// Once true, the bullet stops moving and stops testing collisions.
        /// </summary>
        private bool hit = false;

        /// <summary>
        /// The empty constructor for the bullet class.
        /// </summary>
        public Bullet() { }

        /// <summary>
        /// The constructor for the bullet class.
        /// </summary>
        /// <param name="direction">The direction the bullet will be heading</param>
        /// <param name="shooter">Who is shooting the bullet, to prevent shooters from shooting themselves.</param>
        public Bullet(Vector2 direction, Character shooter)
            : base(Game1.CM, "Images/bullet", new Vector2(shooter.X, shooter.Y - 7), new Vector2(5, 5))
        {
            this.direction = direction;
            // Centring the origin makes Position the middle of the bullet for drawing and
            // rotation.
            this.origin.X = this.Width / 2f;
            this.origin.Y = this.Height / 2f;
            this.speed = 30f;
            this.myShooter = shooter;
            this.scale = .5f;
            this.collisionHull = new Box(Width, Height, this.Position);
            this.boundingBox = new Box(new Vector2(Width + speed, Height + speed), Position);

            // Registering here means the bullet starts updating as soon as it is built, so the
            // caller does not add it.
            PlayState.UpdateList.Add(this);
        }

        /// <summary>
        /// Draw the bullet moving.
        /// </summary>
        /// <param name="gameTime">The GameTime reference.</param>
        /// <param name="spriteBatch">The spritebatch reference.</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// Update the bullets position and collisions.
        /// </summary>
        /// <param name="gameTime">The GameTime reference.</param>
        public override void Update(GameTime gameTime)
        {
            if (!hit)
            {
                // With a unit direction this moves 30 units per step; for example, direction (0.6,
                // 0.8) moves it by (18, 24).
                this.Position += direction * speed;
                // Both shapes follow Center so the tests below use the new position.
                boundingBox.Location = this.Center;
                this.collisionHull.Location = this.Center;

                //Bullet collisions with the environment
                foreach (Polygon hull in PlayState.tileEngine.CurrentZone.CollisionHulls)
                {
                    if (hull != null)
                    {
                        // Skipping the shooter's hull and the bullet's own hull keeps a fresh
                        // bullet from stopping inside its shooter.
                        if (hull != myShooter.collisionHull && hull != this.collisionHull)
                        {
                            if (boundingBox.contains(hull))
                            {
                                if (SATCollision.isCollision(this.collisionHull, hull))
                                {
                                    hit = true;
                                    PlayState.UpdateList.Remove(this);
                                }
                            }
                        }
                    }
                }

                //Bullet collision with other characters in the update list
                for (int i = 0; !hit && i < PlayState.UpdateList.Count; i++)
                {
                    if (PlayState.UpdateList[i].collisionHull != null)
                    {
                        if (PlayState.UpdateList[i] != myShooter && PlayState.UpdateList[i] != this)
                        {
                            if (boundingBox.contains(PlayState.UpdateList[i].collisionHull))
                            {
                                if (SATCollision.isCollision(this.collisionHull, PlayState.UpdateList[i].collisionHull))
                                {
                                    hit = true;
                                    if (PlayState.UpdateList[i] is Character)
                                    {
                                        Character target = PlayState.UpdateList[i] as Character;
                                        // Players lose 25 per hit and any other character loses
                                        // 45.
                                        CharUtils.hurt(target, target is Player ? 25 : 45);
                                    }
                                    PlayState.UpdateList.Remove(this);
                                }
                            }
                        }
                    }
                }
            }

            //Remove the bullet if it strays out of bounds
            if (X > PlayState.camera.Limits.Value.Right || X < 0 || Y > PlayState.camera.Limits.Value.Bottom || Y < 0)
            {
                PlayState.UpdateList.Remove(this);
            }

            base.Update(gameTime);
        }
    }

}
