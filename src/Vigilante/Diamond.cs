/*
 * Builds a four-vertex polygon whose corners sit at the midpoints of a box's sides around a
 * center, and rebuilds them whenever the location moves.
 */
using Microsoft.Xna.Framework;

namespace Vigilante
{
    public class Diamond : Polygon
    {
        public Diamond()
        {
        }

        public Diamond(Vector2 dimensions, Vector2 center)
            : base(4, center, dimensions, true)
        {
            // Vertices go top, right, bottom, left. Example: center (100, 100) with dimensions
            // (40, 20) gives (100, 90), (120, 100), (100, 110), (80, 100).
            Vertices[0] = new Vector2(center.X, center.Y - (dimensions.Y/ 2));
            Vertices[1] = new Vector2(center.X + (dimensions.X / 2), center.Y);
            Vertices[2] = new Vector2(center.X, center.Y + (dimensions.Y/2));
            Vertices[3] = new Vector2(center.X - (dimensions.X/2), center.Y);
        }
        public override Vector2 Location
        {
            get
            {
                return center;
            }
            set
            {
                // Every vertex is recomputed from the stored dimensions rather than shifted from
                // its old place.
                center = value;
                Vertices[0] = new Vector2(center.X, center.Y - (dimensions.Y / 2));
                Vertices[1] = new Vector2(center.X + (dimensions.X / 2), center.Y);
                Vertices[2] = new Vector2(center.X, center.Y + (dimensions.Y / 2));
                Vertices[3] = new Vector2(center.X - (dimensions.X / 2), center.Y);
            }
        }
    }
}
