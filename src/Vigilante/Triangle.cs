using System;
using Microsoft.Xna.Framework;

namespace Vigilante
{
    public class Triangle : Polygon
    {
        //enum used to hold rotation of triangle
        public enum Rotations { ROT0, ROT90, ROT180, ROT270 };
        protected Rotations myRotation;
       

        /// <summary>
        /// empty constructor
        /// </summary>
        public Triangle()
        { }

        public Triangle(Vector2 dimensions, Vector2 center)
            : base(3, center, dimensions, false)
        {
            initVertices(Rotations.ROT0);
        }

        /// <summary>
        /// constructor that takes dimensions, a center, and a rotation
        /// </summary>
        /// <param name="dimensions">Vector2 dimensions</param>
        /// <param name="center">Vector2 center</param>
        /// <param name="rotation">Rotations rotation</param>
        public Triangle(Vector2 dimensions, Vector2 center, Rotations rotation)
            : base(3, center, dimensions, false)
        {
            initVertices(rotation);
            myRotation = rotation;
        }

        /// <summary>
        /// only draws triangles with rotations of 90, 180, 270, or 0...3 vertices per triangle
        /// </summary>
        /// <param name="rotation"></param>
        private void initVertices(Rotations rotation)
        {
            switch (rotation)
            {
                case Rotations.ROT0:
                    Vertices[0] = new Vector2(center.X, center.Y - (dimensions.Y / 2.0f));
                    Vertices[1] = new Vector2(center.X - (dimensions.X / 2.0f), center.Y + (dimensions.Y / 2.0f));
                    Vertices[2] = new Vector2(center.X + (dimensions.X / 2.0f), center.Y + (dimensions.Y / 2.0f));
                    break;

                case Rotations.ROT90:
                    Vertices[0] = new Vector2(center.X - (dimensions.Y / 2.0f), center.Y - (dimensions.X / 2.0f));
                    Vertices[1] = new Vector2(center.X + (dimensions.Y / 2.0f), center.Y);
                    Vertices[2] = new Vector2(center.X - (dimensions.Y / 2.0f), center.Y + (dimensions.X / 2.0f));
                    break;

                case Rotations.ROT180:
                    Vertices[0] = new Vector2(center.X - (dimensions.X / 2.0f), center.Y - (dimensions.Y / 2.0f));
                    Vertices[1] = new Vector2(center.X + (dimensions.X / 2.0f), center.Y - (dimensions.Y / 2.0f));
                    Vertices[2] = new Vector2(center.X, center.Y + (dimensions.Y / 2.0f));
                    break;

                case Rotations.ROT270:
                    Vertices[0] = new Vector2(center.X + (dimensions.Y / 2.0f), center.Y - (dimensions.X / 2.0f));
                    Vertices[1] = new Vector2(center.X - (dimensions.Y / 2.0f), center.Y);
                    Vertices[2] = new Vector2(center.X + (dimensions.Y / 2.0f), center.Y + (dimensions.X / 2.0f));
                    break;

                default:
                    throw new Exception("Invalid rotation: " + rotation);
            }
        }

        /// <summary>
        /// overridden Location acccessor and setter, but they just do the same as Shape
        /// </summary>
        public override Vector2 Location
        {
            set
            {
                center = value;
                initVertices(myRotation);
            }
            get { return center; }
        }
    }
}
