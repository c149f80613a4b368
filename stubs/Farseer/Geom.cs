// Replacement for Farseer Physics 2.x, written from the game's calls: collision shapes, contacts and the category filter.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    [Flags]
    public enum CollisionCategory
    {
        None = 0, All = int.MaxValue,
        Cat1 = 1, Cat2 = 1 << 1, Cat3 = 1 << 2, Cat4 = 1 << 3, Cat5 = 1 << 4, Cat6 = 1 << 5, Cat7 = 1 << 6, Cat8 = 1 << 7,
        Cat9 = 1 << 8, Cat10 = 1 << 9, Cat11 = 1 << 10, Cat12 = 1 << 11, Cat13 = 1 << 12, Cat14 = 1 << 13, Cat15 = 1 << 14,
        Cat16 = 1 << 15, Cat17 = 1 << 16, Cat18 = 1 << 17, Cat19 = 1 << 18, Cat20 = 1 << 19, Cat21 = 1 << 20, Cat22 = 1 << 21,
        Cat23 = 1 << 22, Cat24 = 1 << 23, Cat25 = 1 << 24, Cat26 = 1 << 25, Cat27 = 1 << 26, Cat28 = 1 << 27, Cat29 = 1 << 28,
        Cat30 = 1 << 29, Cat31 = 1 << 30
    }

    /// <summary>Called with the handler's own geom first; returning false cancels the contacts for this step.</summary>
    public delegate bool CollisionEventHandler(Geom geometry1, Geom geometry2, ContactList contactList);

    /// <summary>A contact point; Normal points from the older geom to the newer, Separation is negative when they overlap.</summary>
    public class Contact
    {
        public Vector2 Position, Normal;
        public float Separation;
        internal int Feature;
        internal float Pn, Pt, Pb, MassN, MassT, Bias, Bounce;
        internal Vector2 R1, R2, LA, LB;
    }

    /// <summary>The contacts of one pair, deepest first.</summary>
    public class ContactList : List<Contact> { }

    /// <summary>World-space bounds.</summary>
    public struct AABB
    {
        public Vector2 Min, Max;
        public Rectangle ToRectangle()
        {
            int x = (int)Math.Floor(Min.X), y = (int)Math.Floor(Min.Y);
            return new Rectangle(x, y, (int)Math.Ceiling(Max.X) - x, (int)Math.Ceiling(Max.Y) - y);
        }
        internal bool Intersects(AABB o) { return Min.X <= o.Max.X && o.Min.X <= Max.X && Min.Y <= o.Max.Y && o.Min.Y <= Max.Y; }
    }

    /// <summary>
    /// A polygon attached to a body, its local vertices centred on the body origin. Concave
    /// polygons collide through vertex-in-polygon tests, so every vertex of either shape that
    /// lies inside the other makes a contact.
    /// </summary>
    public class Geom
    {
        static int nextId;
        internal readonly int id = Interlocked.Increment(ref nextId);
        Body body;
        Vertices local, world = new Vertices();
        AABB aabb;
        Vector2 posCache = new Vector2(float.NaN);
        float rotCache;
        float outward = 1;

        public CollisionCategory CollisionCategories = CollisionCategory.All, CollidesWith = CollisionCategory.All;
        public bool CollisionEnabled = true, CollisionResponseEnabled = true;
        public float FrictionCoefficient, RestitutionCoefficient;
        public object Tag;
        public CollisionEventHandler OnCollision;

        internal Geom(Body body, Vertices localVertices)
        {
            this.body = body;
            local = localVertices;
            UpdateShape();
        }

        public Body Body { get { return body; } }
        public Vertices LocalVertices { get { return local; } }
        public Vertices WorldVertices { get { Refresh(); return world; } }
        public AABB AABB { get { Refresh(); return aabb; } }

        public static bool operator >(Geom a, Geom b) { return a.id > b.id; }
        public static bool operator <(Geom a, Geom b) { return a.id < b.id; }

        /// <summary>Moves one local vertex; call UpdateShape afterwards.</summary>
        public void ModifyVertices(Vector2 delta, Vector2 origin, int index) { local[index] += delta; }

        /// <summary>Replaces the local vertices as given, without re-centring; call UpdateShape afterwards.</summary>
        public void ModifyVertices(List<Vector2> localPoints, Vector2 origin)
        {
            local.Clear();
            local.AddRange(localPoints);
        }

        /// <summary>Rebuilds everything derived from the local vertices.</summary>
        public void UpdateShape()
        {
            outward = local.SignedArea() > 0 ? -1 : 1;
            posCache.X = float.NaN;
        }

        /// <summary>Whether a world point lies inside the shape.</summary>
        public bool Collide(Vector2 point)
        {
            Refresh();
            return aabb.Min.X <= point.X && point.X <= aabb.Max.X && aabb.Min.Y <= point.Y && point.Y <= aabb.Max.Y && Inside(point);
        }

        internal void Refresh()
        {
            if (posCache == body.position && rotCache == body.totalRotation && world.Count == local.Count) return;
            posCache = body.position; rotCache = body.totalRotation;
            float c = (float)Math.Cos(rotCache), s = (float)Math.Sin(rotCache);
            world.Clear();
            aabb.Min = new Vector2(float.MaxValue); aabb.Max = new Vector2(float.MinValue);
            foreach (Vector2 v in local)
            {
                Vector2 w = new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y) + posCache;
                world.Add(w);
                aabb.Min = Vector2.Min(aabb.Min, w); aabb.Max = Vector2.Max(aabb.Max, w);
            }
        }

        bool Inside(Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = world.Count - 1; i < world.Count; j = i++)
            {
                Vector2 a = world[i], b = world[j];
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < a.X + (p.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y)) inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// Adds a contact for every world vertex of <paramref name="other"/> inside this shape,
        /// pushed out through the nearest edge. flip turns the normal so it points from A to B.
        /// </summary>
        internal void VerticesInside(Geom other, ContactList list, float flip, int feature)
        {
            Vertices ov = other.world;
            for (int k = 0; k < ov.Count; k++)
            {
                Vector2 p = ov[k];
                if (p.X < aabb.Min.X || p.X > aabb.Max.X || p.Y < aabb.Min.Y || p.Y > aabb.Max.Y || !Inside(p)) continue;
                float best = float.MaxValue; Vector2 n = Vector2.Zero;
                for (int i = 0, j = world.Count - 1; i < world.Count; j = i++)
                {
                    Vector2 a = world[j], e = world[i] - a;
                    float len2 = e.LengthSquared();
                    if (len2 == 0) continue;
                    float t = MathHelper.Clamp(Vector2.Dot(p - a, e) / len2, 0, 1);
                    float d = Vector2.DistanceSquared(p, a + e * t);
                    if (d < best) { best = d; n = new Vector2(-e.Y, e.X) * (outward / (float)Math.Sqrt(len2)); }
                }
                list.Add(new Contact { Position = p, Normal = n * flip, Separation = -(float)Math.Sqrt(best), Feature = feature + k });
            }
        }
    }
}
