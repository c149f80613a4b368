/*
 * Small geometry and random-number helpers. Triangle tests a point against its three edges using
 * angles from the law of cosines. ProcessIntersection finds where two line segments cross and
 * returns the zero vector when they do not. RandomNumber is one shared Random, which
 * PlatformDetail draws its shade and scale from.
 */
using System;
using Microsoft.Xna.Framework;

namespace RenleNex_2_The_Rise_Of_The
{
	public class RsMath
	{
        public class Triangle
        {
            Vector2 A;
            Vector2 B;
            Vector2 C;

            public Triangle(Vector2 P1, Vector2 P2, Vector2 P3)
            {
                A = P1;
                B = P2;
                C = P3;
            }
            public bool SameSide(Vector2 P1, Vector2 P2, Vector2 Point)
            {
                float a = Vector2.Distance(P1,P2);
                float b = Vector2.Distance(P2, Point);
                float c = Vector2.Distance(P1, Point);
                float angle;

                // The law of cosines gives the angle at P1 between the edge to P2 and the line to
                // Point, and the method returns true only when that angle exceeds 45 degrees.
                angle = (float)Math.Acos((a * a + c * c - b * b) / (2 * a * c));
                angle = MathHelper.ToDegrees(angle);
                if (angle > 45)
                {
                    return true;
                }
                else
                    return false;
            }
            public bool Contains(Vector2 point)
            {

                // The point must pass the angle test at each of A, B and C in turn.
                if (SameSide(A, B, point) && SameSide(B, C, point) && SameSide(C, A, point))
                    return true;
                else
                    return false;

            }
        }

        public static Vector2 ProcessIntersection(Vector2 point1,
                                          Vector2 point2, Vector2 point3, Vector2 point4)
        {
            float tOne;
            float tTwo;
            float tTop;
            float tBottom;

            // Dividing by tBottom, the cross product of the two segment directions, turns tTop and
            // tTwo into the fractions along the first and second segment.
            tTop = (point4.X - point3.X) *
                   (point1.Y - point3.Y) -
                   (point4.Y - point3.Y) *
                   (point1.X - point3.X);

            tTwo = (point2.X - point1.X) *
                   (point1.Y - point3.Y) -
                   (point2.Y - point1.Y) *
                   (point1.X - point3.X);

            tBottom = (point4.Y - point3.Y) *
                      (point2.X - point1.X) -
                      (point4.X - point3.X) *
                      (point2.Y - point1.Y);

            Vector2 intersect = Vector2.Zero;


            // A near-zero denominator means the lines are parallel or collinear.
            if (Math.Abs(tBottom) <= 0.00001f)
            {
                if (Math.Abs(tTop) <= 0.00001f && Math.Abs(tTwo) <= 0.00001f)
                {
                    //the lines are collinear; return the midpoint of the first segment.

                    intersect = (point1 + point2) / 2;

                }
                else
                {
                    //the lines are parallel.  there are no intersections,
                    //so intersect stays the zero vector.
                }
            }
            else
            {
                //the lines are not parallel.  Determine the intersection.

                tTop /= tBottom;
                tTwo /= tBottom;

                // Both fractions must lie in 0..1 for the segments themselves, not just their
                // lines, to cross: (0,0)-(2,0) against (1,-1)-(1,1) gives 2/4 and 2/4, so the
                // result is (1,0). Because misses return zero, a real crossing at the origin looks
                // the same as no crossing.
                if (tTop >= 0 && tTop <= 1 && tTwo >= 0 && tTwo <= 1)
                {
                    intersect.X = point1.X + tTop * (point2.X - point1.X);
                    intersect.Y = point1.Y + tTop * (point2.Y - point1.Y);
                }
            }


            return intersect;
        }
        /// <summary>
        /// Single Random instance shared by all callers.
        /// </summary>
        public static Random RandomNumber = new Random();
	}
}
