namespace Utils
{
    using System;
    using Microsoft.Xna.Framework;

    abstract class MathUtils
    {

        /**Returns the magnitude of a vector
         * */
        public static double Magnitude(Vector2 v)
        {
            return Math.Sqrt(Math.Pow(v.X, 2) + Math.Pow(v.Y, 2));
        }
    }
}
