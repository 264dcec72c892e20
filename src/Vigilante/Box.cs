/*
 * Builds an axis-aligned rectangle on Polygon for collision hulls and triggers. It passes
 * customShape so Polygon leaves the vertex array unfilled, then sets the four corners itself, and
 * recomputes them whenever Location moves the centre.
 */
namespace Vigilante
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Engine;

    // Makes a simple bounding box
    // Used for Faster Collision Detection
    // Equivalent to a hit box

    public class Box : Polygon
    {
       
        /// <summary>
        /// No vertices are created here, so Location, min, max and contains need Vertices assigned
        /// first.
        /// </summary>
        public Box()
        {
        }

        /// <summary>
        /// Corners run top-left, top-right, bottom-right, bottom-left with Y growing downward; size
        /// (64, 10) at centre (160, 5) gives (128, 0), (192, 0), (192, 10), (128, 10).
        /// </summary>
        public Box(Vector2 dimensions, Vector2 center)
            : base(4, center, dimensions, true)
        {
            // sets the corners of the box
            Vertices[0] = new Vector2((center.X - dimensions.X / 2), (center.Y - dimensions.Y / 2));
            Vertices[1] = new Vector2((center.X + dimensions.X / 2), (center.Y - dimensions.Y / 2));
            Vertices[2] = new Vector2((center.X + dimensions.X / 2), (center.Y + dimensions.Y / 2));
            Vertices[3] = new Vector2((center.X - dimensions.X / 2), (center.Y + dimensions.Y / 2));
        }

        public Box(float width, float height, Vector2 center)
            : this(new Vector2(width, height), center)
        {
        }
        
        /// <summary>
        /// The comparisons against the bounding corners are strict, so a point exactly on an edge
        /// counts as outside.
        /// </summary>
        public bool contains(Vector2 point)
        {
            return point.X < max.X && point.Y < max.Y && point.X > min.X && point.Y > min.Y;
        }

        public bool contains(Polygon polygon)
        {
            return SATCollision.isCollision(this, polygon);
        }

        public bool contains(GameObject obj)
        {
            return contains(obj.collisionHull);
        }

        public override Vector2 Location
        {
            get
            {
                return center;
            }
            set
            {
                // reinitailizes the positions of the vericies

                center = value;

                Vertices[0] = new Vector2((center.X - dimensions.X / 2), (center.Y - dimensions.Y / 2));
                Vertices[1] = new Vector2((center.X + dimensions.X / 2), (center.Y - dimensions.Y / 2));
                Vertices[2] = new Vector2((center.X + dimensions.X / 2), (center.Y + dimensions.Y / 2));
                Vertices[3] = new Vector2((center.X - dimensions.X / 2), (center.Y + dimensions.Y / 2));
            }
        }
    }
}
