/*
 * Holds the width, colour and two end points of one line segment to draw; the constructor copies
 * each argument into its matching public field.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Utils
{
    public class LineDrawData
    {
        public float width;
        public Color color;
        public Vector2 point1;
        public Vector2 point2;

        public LineDrawData(float widthIN, Color colorIN, Vector2 point1IN, Vector2 point2IN)
        {
            width = widthIN;
            color = colorIN;
            point1 = point1IN;
            point2 = point2IN;
        }
    }
}
