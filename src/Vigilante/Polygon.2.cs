using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Vigilante
{
    /// <summary>
    /// draws a polygon shape with the number of vertices you send in
    /// </summary>
    public class Polygon : Shape
    {

        public Polygon()
        {
        }

        public Polygon(uint vertexCount, Vector2 center, Vector2 dimensions, bool filled)
            : base(vertexCount, filled, center, dimensions)
        {

        }
    }
}
