/*
 * Tracks a 2D view of the world through a top-left position, an origin at the viewport centre, a
 * zoom and a rotation. Setting Position clamps it into Limits only while the view is unzoomed and
 * unrotated, and setting Limits re-applies that clamp. GetViewMatrix turns this state into a
 * drawing transform with a parallax factor. The min and max properties and the canSee overloads
 * test against the plain viewport-sized rectangle at the position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Microsoft.Xna.Framework.Media;

using Engine;

namespace Utils
{
    public class Camera
    {
        private Viewport viewPort;

        /// <summary>
        /// Null means unbounded; when set, its width and height are at least the viewport's.
        /// </summary>
        private Rectangle? limits;
        private int speed = 5;
        private Vector2 position;

        public Vector2 Origin { get; set; }
        public float Zoom { get; set; }
        public float Rotation { get; set; }

        public Camera(Viewport viewPortIn)
        {
            viewPort = viewPortIn;

            // Integer division, so a viewport 801 wide gives an origin X of 400.
            Origin = new Vector2(viewPort.Width / 2,viewPort.Height / 2);

            Zoom = 1f;
            Position = Vector2.Zero;
        }

        // We can use these 4 functions to ONLY update what is on screen, and then pass it to traceCollision
        public Point min
        {
            // Tile indices of the view's top-left corner, truncated; with tiles 32 wide and high,
            // position (130, 70) gives (4, 2).
            get { return new Point((int)(position.X / Vigilante.TileLayer.tW), (int)(position.Y / Vigilante.TileLayer.tH)); }
        }

        public Point max
        {
            // Adding one includes the tile that is only partly visible at the right and bottom
            // edges.
            get { return new Point((int)((position.X + viewPort.Width) / Vigilante.TileLayer.tW) + 1, (int)((position.Y + viewPort.Height) / Vigilante.TileLayer.tH) + 1); }
        }

        public Vector2 Position
        {
            get { return position; }
            set
            {
                position = value;

                // The clamp bounds assume the visible area is exactly viewport-sized, so clamping
                // is skipped when zoomed or rotated.
                if (Limits.HasValue && Zoom == 1f && Rotation == 0)
                {
                    // The upper bound keeps the view's right edge inside the limits; limits at X 0
                    // and width 2000 with an 800-wide viewport allow X from 0 to 1200.
                    position.X = MathHelper.Clamp(position.X, Limits.Value.X, Limits.Value.X + Limits.Value.Width - viewPort.Width);
                    position.Y = MathHelper.Clamp(position.Y, Limits.Value.Y, Limits.Value.Y + Limits.Value.Height - viewPort.Height);
                }
            }
        }

        public int Speed { get { return speed; } set { speed = Math.Max(value, 1); } }

        public Rectangle? Limits
        {
            get
            {
                return limits;
            }

            set
            {
                if (value.HasValue)
                {
                    // Widening to the viewport size keeps the clamp's upper bound from falling
                    // below its lower bound.
                    limits = new Rectangle()
                    {
                        X = value.Value.X,
                        Y = value.Value.Y,
                        Width = Math.Max(viewPort.Width, value.Value.Width),
                        Height = Math.Max(viewPort.Height, value.Value.Height)
                    };
                    // Reassigning runs the Position setter, so the current position is clamped
                    // into the new limits.
                    Position = Position;
                }
                else
                {
                    limits = null;
                }
            }
        }

        /// <summary>
        /// Moves by the parallax-scaled negative position, then rotates and zooms about Origin by
        /// shifting it to the world origin and back.
        /// </summary>
        public Matrix GetViewMatrix(Vector2 parallax)
        {
            // To add parallax, simply multiply it by a variable amount.  For example,
            // if you want the background image to move at half the speed, multiply the
            // position by (0.5f, 0.5f).
            return Matrix.CreateTranslation(new Vector3(-Position * parallax, 0f)) *
                Matrix.CreateTranslation(new Vector3(-Origin, 0f)) *
                Matrix.CreateRotationZ(Rotation) *
                Matrix.CreateScale(Zoom, Zoom, 1f) *
                Matrix.CreateTranslation(new Vector3(Origin, 0f));
        }

        public void LookAt(Vector2 position)
        {
            // Subtracting Origin centres the given point in the view, before any clamping by the
            // setter.
            Position = position - Origin;
        }

        // Check for target. If it's not in view, don't update it
        public bool canSee(GameObject target)
        {
            // The player counts as visible without a bounds test.
            if (target == Vigilante.PlayState.player) return true;
            return (target.Right >= position.X && target.Left <= (position.X + viewPort.Width)) &&
                   (target.Bottom >= position.Y && target.Top <= (position.Y + viewPort.Height));
        }

        // For polygons
        public bool canSee(Vigilante.Polygon target)
        {
            // The same inclusive overlap test, using the polygon's min and max extents.
            return (target.max.X >= position.X && target.min.X <= (position.X + viewPort.Width)) &&
                   (target.max.Y >= position.Y && target.min.Y <= (position.Y + viewPort.Height)); 
        }
    }
}
