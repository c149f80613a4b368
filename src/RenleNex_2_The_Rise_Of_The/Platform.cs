/*
 * Defines two kinds of level decoration data. PlatformDetail places a picture by id, angle and
 * centre, and randomises shade and scale when they are not given or are given as zero. GrassPoint
 * builds a rotated grass tuft from a segment, marks it for removal when the segment faces a side
 * the parent has no border on, and splits segments longer than 66 units into pieces. The extra
 * pieces wait in a static queue shared by every GrassPoint until FlushQueue turns them into
 * GrassPoints in a caller's list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenleNex_2_The_Rise_Of_The
{
    public class PlatformDetail
    {
        public Vector2 Pos;
        public Byte Id;
        public float Rotation;
        public float Scale;
        public Byte Shade;
        public Vector2 Center;
        public PlatformDetail(Vector2 Location, Byte picId, float Angle, Vector2 CenterImg)
        {
            Pos = Location;
            Id = picId;
            Rotation = Angle;
            Center = CenterImg;
            // The random shade lies in 92..254 because Next's upper bound is exclusive, and the
            // random scale lies in 0.60..0.99.
            Shade = (byte)RsMath.RandomNumber.Next(92, 255);
            Scale = (RsMath.RandomNumber.Next(60, 100)) / (float)100;

        }
        public PlatformDetail(Vector2 Location, Byte picId, float Angle, Vector2 CenterImg,float scale,byte shade)
        {
            Pos = Location;
            Id = picId;
            Rotation = Angle;
            Center = CenterImg;
            // Zero for shade or scale means unset and gets the same random ranges as the other
            // constructor, so an explicit zero is never stored.
            if (shade == 0)
            {
                Shade = (byte)RsMath.RandomNumber.Next(92, 255);
            }
            else
            {
                Shade = shade;
            }
            if (scale == 0)
            {
                Scale = (RsMath.RandomNumber.Next(60, 100)) / (float)100;
            }
            else
                Scale = scale;
            
        }

    }
    public class GrassPoint
        {
            public Vector2 Pos;
            public float Rotation;
            public bool secondtexture;
            /// <summary>
            /// Shared pivot used by every GrassPoint.
            /// </summary>
            public static Vector2 Center = new Vector2(33, 25);
            /// <summary>
            /// Texture id; it defaults to 1 and is replaced by the parent's TopBorderId when a
            /// parent is given.
            /// </summary>
            public byte id = 1;
            /// <summary>
            /// Set when the segment's angle is within 45 degrees of a side whose border flag is off
            /// on the parent.
            /// </summary>
            public bool Remove;
            public GrassPoint(Vector2 v1, Vector2 v2,GameObjectsClass parent)
            {
                
                // The angle uses the negated x difference: a segment going straight left (v2 left
                // of v1, same y) gives 0, and one going straight right gives pi.
                Rotation = (float)Math.Atan2(v2.Y - v1.Y, -v2.X + v1.X);
                 if (parent != null)
                    id = parent.TopBorderId;
                // Segments longer than 66 are checked for removal first and then split; shorter
                // ones are placed directly and checked afterwards.
                if (Vector2.Distance(v1, v2) > 66)
                {

                    if (parent != null)
                    {
                        
                        if (!parent.rightborder)
                        {
                            // Each test compares Rotation with the stored border angle, also
                            // shifted by ±2π, so angles near the -π/π wrap still match within π/4.
                            // Index 3 pairs with rightborder, 2 with leftborder, 1 with
                            // bottomborder and 0 with topborder.
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[3]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[3]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[3]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                        if (!parent.leftborder)
                        {
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[2]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[2]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[2]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                        if (!parent.bottomborder)
                        {
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[1]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[1]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[1]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                        if (!parent.topborder)
                        {
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[0]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[0]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[0]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                    }

                    // A removed long segment is neither split nor positioned, so its Pos keeps its
                    // default value.
                    if (!Remove)
                    {
                        Vector2 dir = Vector2.Normalize(v2 - v1);
                        float dist = Vector2.Distance(v1, v2);
                        // The piece count rounds dist/66 + 1.5 down, which keeps every piece
                        // shorter than 66: for dist 200, nums is 4 and each piece is 50 long.
                        // Pieces 2 to nums go to the queue, and this point keeps the first piece.
                        int nums = (int)(dist / 66 + 1.5f);
                        float newdist = dist / nums;
                        for (int i = 1; i < nums; i++)
                        {
                            Enqueue(v1 + (i * newdist * dir), v1 + ((i + 1) * newdist * dir));
                        }
                        // v2 is cut back to the end of the first piece so that Pos becomes that
                        // piece's midpoint.
                        v2 = newdist * dir + v1;
                        Pos = (v1 + v2) / 2;
                        // Rotations strictly between -π/2 and π/2 use the second texture.
                        if (Rotation > -MathHelper.PiOver2 && Rotation < MathHelper.PiOver2)
                        {
                            secondtexture = true;
                        }
                    }
                }
                else
                {
                    Pos = (v1 + v2) / 2;
                    if (Rotation > -MathHelper.PiOver2 && Rotation < MathHelper.PiOver2)
                    {
                        secondtexture = true;
                    }
                    if (parent != null)
                    {
                        if (!parent.rightborder)
                        {
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[3]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[3]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[3]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                        if (!parent.leftborder)
                        {
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[2]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[2]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[2]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                        if (!parent.bottomborder)
                        {
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[1]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[1]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[1]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                        if (!parent.topborder)
                        {
                            if (MathHelper.Distance(Rotation, GameObjectsClass.boarderAngles[0]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation + MathHelper.TwoPi, GameObjectsClass.boarderAngles[0]) <= MathHelper.PiOver4 || MathHelper.Distance(Rotation - MathHelper.TwoPi, GameObjectsClass.boarderAngles[0]) <= MathHelper.PiOver4)
                            {
                                Remove = true;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Rebuilds a tuft from stored values without any splitting, border checks or
            /// randomness.
            /// </summary>
            public GrassPoint(Vector2 pos, float rot,byte theid)
            {
                Pos = pos;
                Rotation = rot;
                id = theid;
            }
            /// <summary>
            /// Static queue of pending segment ends; Verts1 and Verts2 always have the same length
            /// and are paired by index.
            /// </summary>
            static List<Vector2> Verts1 = new List<Vector2>();
            static List<Vector2> Verts2 = new List<Vector2>();
            public static void Enqueue(Vector2 v1, Vector2 v2)
            {
                Verts1.Add(v1);
                Verts2.Add(v2);
            }
            /// <summary>
            /// Each queued segment is rebuilt with the given parent, so the border checks run again
            /// on every piece, and removed pieces are still added with Remove set. Pieces are
            /// shorter than 66 and queue nothing more, and both lists are cleared afterwards, so
            /// each segment is flushed once.
            /// </summary>
            public static void FlushQueue(ref List<GrassPoint> gp,GameObjectsClass parent)
            {
                for (int i = 0; i < Verts1.Count; i++)
                {
                    gp.Add(new GrassPoint(Verts1[i], Verts2[i],parent));
                }
                Verts1.Clear();
                Verts2.Clear();
            }

        }
}
