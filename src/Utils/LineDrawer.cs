using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Utils
{
    public abstract class LineDrawer
    {
        // One white pixel, stretched and turned to make each line
        static Texture2D pixel;

        /// <summary>
        /// Draws a line from point1 to point2 with a batch that has already begun
        /// </summary>
        public static void DrawLine(SpriteBatch SB, float width, Color color, Vector2 point1, Vector2 point2)
        {
            if (pixel == null)
            {
                pixel = new Texture2D(SB.GraphicsDevice, 1, 1);
                pixel.SetData(new Color[] { Color.White });
            }

            Vector2 edge = point2 - point1;
            float angle = (float)Math.Atan2(edge.Y, edge.X);
            SB.Draw(pixel, point1, null, color, angle, new Vector2(0, 0.5f), new Vector2(edge.Length(), width), SpriteEffects.None, 0);
        }
    }
}
