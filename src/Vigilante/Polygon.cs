namespace Vigilante
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// draws a polygon shape with the number of vertices you send in
    /// </summary>
    public class Polygon
    {

        public Vector2[]    Vertices;    // Array of 2D points
        protected uint      numSides;
        protected Vector2    center;
        protected Vector2   dimensions;
        protected float     extAngle;
        public Vector2       Offset = Vector2.Zero;

        public Polygon()
        {

        }

        public Polygon(uint sides, Vector2 center, Vector2 dimensions, bool customShape = false)
        {
            // number of verts
            if (sides < 3)
            {
                throw new Exception("Invalid number of sides: " + sides + ". Number of sides cannot be less than 3");
            }

            numSides = sides;

            Vertices = new Vector2[sides];

            this.center = center;

            // makes sure the dimentions is greater than 0
            if (dimensions.X > 0 || dimensions.Y > 0)
            {
                this.dimensions = dimensions;
            }
            else
            {
                throw new Exception("Invalid dimensions: " + dimensions + ". The width or height must be greater than 0");
            }

            // calculate the angular distance
            extAngle = (2 * (float)Math.PI) / numSides;

            // initilizes the vericies if no custom shape is being made 
            if (!customShape)
            {
                initVertices();
            }


        }

        /**Methods
         * */
        private void initVertices() // sets the vericies to the set dimentions
        {
            for (int i = 0; i < numSides; i++)
            {
                Vector2 vert = center; // current vert, setting the center as starting pos

                // calculate this vert
                float currAngle = (float)(((i * extAngle) + ((Math.PI - extAngle) / 2))); // gets angle in radians from point pos to center of polygon

                vert.X = (center.X + (float)Math.Cos(currAngle) * dimensions.X); // uses the cos value of the currAngle to get the width,
                vert.Y = (center.Y + (float)Math.Sin(currAngle) * dimensions.Y); // uses the sin value of the currAngle to get thhe length, 


                // setting vert
                Vertices[i] = vert;
            }
        }

        public virtual void Draw()
        {

            for (int i = 0; i < Vertices.Length; i++)
            {

                if (i == Vertices.Length - 1)
                {
                    Utils.LineDrawer.DrawLine(Game1.spriteBatch, 1, Color.HotPink, Vertices[i], Vertices[0]);
                }
                else
                {
                    Utils.LineDrawer.DrawLine(Game1.spriteBatch, 1, Color.HotPink, Vertices[i], Vertices[i + 1]);
                }
            }
        }

        public virtual Vector2 Location
        {
            get
            {
                return center;
            }
            set
            {
                center = value;

                // reinitailizes the positions of the vericies
                for (int i = 0; i < Vertices.Length; i++)
                {
                    float currAngle = (i * extAngle) + (float)(Math.PI - extAngle) / 2; // gets angle in radians from point pos to center of polygon

                    Vertices[i].X = center.X + (float)Math.Cos(currAngle) * dimensions.X; // uses the cos value of the currAngle to get the width,
                    Vertices[i].Y = center.Y + (float)Math.Sin(currAngle) * dimensions.Y; // uses the sin value of the currAngle to get thhe length, 
                }
            }
        }

        public Vector2 max
        {
            get
            {
                if (Vertices.Length <= 0)
                    return Vector2.Zero;

                Vector2 max = Vertices[0];

                for (int i = 1; i < Vertices.Length; i++)
                {
                    if (Vertices[i].X > max.X)
                        max.X = Vertices[i].X;

                    if (Vertices[i].Y > max.Y)
                        max.Y = Vertices[i].Y;
                }

                return max;
            }
        }

        public Vector2 min
        {
            get
            {
                if (Vertices.Length <= 0)
                    return Vector2.Zero;

                Vector2 min = Vertices[0];

                for (int i = 1; i < Vertices.Length; i++)
                {
                    if (Vertices[i].X < min.X)
                        min.X = Vertices[i].X;

                    if (Vertices[i].Y < min.Y)
                        min.Y = Vertices[i].Y;
                }

                return min;
            }

        }

        public float Width
        {
            get { return dimensions.X; }
            set { dimensions.X = value; }
        }

        public float Height
        {
            get { return dimensions.Y; }
            set { dimensions.Y = value; }
        } 
    }
}
