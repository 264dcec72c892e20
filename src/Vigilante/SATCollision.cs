using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Vigilante
{
    public class SATCollision
    {
        //Holds the projection that is returned from the project method
        private struct Projection
        {
            public Vector2 min;
            public Vector2 max;
        }

        //Determines whether two polygons have collided
        public static bool isCollision(Polygon A, Polygon B)
        {
            //If both shapes return true, then there is a collision
            return (checkShapes(A,B) && checkShapes(B,A));
        }

        //Gets the axis of separation
        public static Vector2 resolution(Polygon A, Polygon B)
        {
            List<Vector2> resolveVectors = new List<Vector2>();

            //If both shapes return true and collision vectors are found
            if (!(checkShapes(A,B,resolveVectors,true) && 
                  checkShapes(B,A,resolveVectors,false)))
            {
                return Vector2.Zero;
            }
            else    //find the vector with the smallest magnitude and return it
            {
                Vector2 separatingAxis = Vector2.Zero;

                for (int i = 0; i < resolveVectors.Count; i++)
                {
                    if (i == 0)
                        separatingAxis = resolveVectors[i];
                    else
                    {
                        if (Magnitude(resolveVectors[i]) < Magnitude(separatingAxis))
                        {
                            separatingAxis = resolveVectors[i];
                        }
                    }
                }

                return separatingAxis;
            }
        }

        private static Boolean checkShapes(Polygon A, Polygon B)
        {
            //Findes shadows casted on every axis for each shape
            //Looks for a gap in the shadows
            //If no gaps are found for every axis, there is a collision
            for (int i = 0; i < A.Vertices.Length; i++)
            {
                Projection p1, p2;
                Vector2 edge = Vector2.Zero;

                //Form the edges by taking the difference between each set of vertices
                //If at the last vertex, use the difference between first and last
                if (i == A.Vertices.Length - 1)
                {
                    edge = A.Vertices[0] - A.Vertices[i];
                }
                else
                {
                    edge = A.Vertices[i + 1] - A.Vertices[i];
                }

                //find the normal of the edge
                Vector2 normal = new Vector2(-edge.Y, edge.X);
                normal = Vector2.Normalize(normal);

                //Casts the shadow
                p1 = project(A, normal);
                p2 = project(B, normal);

                //If there is a small or nonexistent gap, the two shapes
                //have a collision
                if (Vector2.Dot(p1.max, normal) > Vector2.Dot(p2.min, normal) &&
                    Vector2.Dot(p1.min, normal) < Vector2.Dot(p2.max, normal))
                { }
                else
                    return false;
            }

            return true;
        }

        //Same as before, plus an overloaded function that will find the normals
        //prependicular to each axis if a collision is found
        //A: shape to cast a shadow
        //B: shape to determine collision
        //ResolveVectors: list of normals to find
        //negate: To negate the normal for shape B - to maintain handedness
        private static Boolean checkShapes(Polygon A, Polygon B, 
            List<Vector2> ResolveVectors, Boolean negate)
        {
            for (int i = 0; i < A.Vertices.Length; i++)
            {
                Projection p1, p2;
                Vector2 edge = Vector2.Zero;

                if (i == A.Vertices.Length - 1)
                {
                    edge = A.Vertices[0] - A.Vertices[i];
                }
                else
                {
                    edge = A.Vertices[i + 1] - A.Vertices[i];
                }

                Vector2 normal = new Vector2(-edge.Y, edge.X);
                normal = Vector2.Normalize(normal);

                p1 = project(A, normal);
                p2 = project(B, normal);

                //If there is a small or nonexistent gap, the two shapes
                //have a collision
                if (Vector2.Dot(p1.max, normal) > Vector2.Dot(p2.min, normal) &&
                    Vector2.Dot(p1.min, normal) < Vector2.Dot(p2.max, normal))
                { }
                else
                    return false;

                //find collision vector
                Vector2 min = Vector2.Zero;

                if (Vector2.Dot(p1.max, normal) > Vector2.Dot(p2.min, normal))
                {
                    if (Vector2.Dot(p1.min, normal) < Vector2.Dot(p2.min, normal))
                    {
                        min = p1.max - p2.min;
                        //Negate vector for second shape for standardization
                        ResolveVectors.Add(negate ? 
                           Vector2.Negate(min) : min);
                    }
                    else if (Vector2.Dot(p1.max, normal) > Vector2.Dot(p2.max, normal))
                    {
                        min = p1.min - p2.max;
                        ResolveVectors.Add(negate ?
                           Vector2.Negate(min) : min);
                    }
                }
            }

            return true;
        }

        //Returns the shadow an axis
        private static Projection project(Polygon polygon, Vector2 axis)
        {
            //Find shadow by taking the dot product of the shape's vertice
            //with the normal.  Find min and max shadows
            Vector2 max = Vector2.Zero;
            Vector2 min = Vector2.Zero;
            Vector2 d = Vector2.Zero;

            for (int i = 0; i < polygon.Vertices.Length; i++)
            {
                d.X = Vector2.Dot(polygon.Vertices[i], axis) * axis.X;
                d.Y = Vector2.Dot(polygon.Vertices[i], axis) * axis.Y;

                if (i == 0)
                {
                    max = d;
                    min = d;
                }
                else
                {
                    if (Vector2.Dot(d, axis) > Vector2.Dot(max, axis))
                    {
                        max = d;
                    }
                    if (Vector2.Dot(d, axis) < Vector2.Dot(min, axis))
                    {
                        min = d;
                    }
                }
            }

            //Make sure Min and Max are not swapped
            Vector2 temp;

            if (Vector2.Dot(max, axis) < Vector2.Dot(min, axis))
            {
                temp = min;
                min = max;
                max = temp;
            }

            //Put in struct for return
            Projection projection;

            projection.min = min;
            projection.max = max;

            return projection;
        }

        //Finds the magnitude of a vector
        private static double Magnitude(Vector2 v)
        {
            return Math.Sqrt(Math.Pow(v.X, 2) + Math.Pow(v.Y, 2));
        }
    }
}
