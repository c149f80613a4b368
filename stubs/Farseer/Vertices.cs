// Replacement for Farseer Physics 2.x, written from the game's calls: polygon point lists, their area properties and texture outline tracing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>A polygon's points in order.</summary>
    public class Vertices : List<Vector2>
    {
        public Vertices() { }
        public Vertices(IEnumerable<Vector2> vertices) : base(vertices) { }
        public Vertices(Vertices vertices) : base(vertices) { }

        /// <summary>Half the shoelace sum Σ(xᵢyⱼ − yᵢxⱼ).</summary>
        internal float SignedArea()
        {
            float a = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 p = this[i], q = this[(i + 1) % Count];
                a += p.X * q.Y - p.Y * q.X;
            }
            return a / 2;
        }

        /// <summary>The area centroid (the plain average for a polygon without area).</summary>
        public Vector2 GetCentroid()
        {
            if (Count == 0) return Vector2.Zero;
            float a = 0; Vector2 c = Vector2.Zero, o = this[0];
            for (int i = 0; i < Count; i++)
            {
                Vector2 p = this[i] - o, q = this[(i + 1) % Count] - o;
                float d = p.X * q.Y - p.Y * q.X;
                a += d; c += (p + q) * d;
            }
            if (a == 0)
            {
                foreach (Vector2 v in this) c += v;
                return c / Count;
            }
            return c / (3 * a) + o;
        }

        /// <summary>Moment of inertia per unit mass about the centroid.</summary>
        public float GetMomentOfInertia()
        {
            Vector2 o = GetCentroid();
            float num = 0, den = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 p = this[i] - o, q = this[(i + 1) % Count] - o;
                float d = Math.Abs(p.X * q.Y - p.Y * q.X);
                num += d * (q.LengthSquared() + Vector2.Dot(p, q) + p.LengthSquared());
                den += d;
            }
            return den > 0 ? num / (6 * den) : 1;
        }

        /// <summary>Inserts evenly spaced points so that no edge is longer than maxEdgeLength.</summary>
        public void SubDivideEdges(float maxEdgeLength)
        {
            Vertices r = new Vertices();
            for (int i = 0; i < Count; i++)
            {
                Vector2 p = this[i], q = this[(i + 1) % Count];
                int n = (int)Math.Ceiling(Vector2.Distance(p, q) / maxEdgeLength);
                for (int k = 0; k < Math.Max(n, 1); k++) r.Add(Vector2.Lerp(p, q, (float)k / Math.Max(n, 1)));
            }
            Clear();
            AddRange(r);
        }

        /// <summary>
        /// Traces the outline of the opaque pixels (alpha of at least 20) of packed 0xAABBGGRR
        /// data, in texture pixels. The outline of the first opaque region in reading order is
        /// followed along pixel edges and simplified to within 1.5 px (kept whole if that leaves
        /// fewer than 3 points). A texture without opaque
        /// pixels gives its bounding rectangle.
        /// </summary>
        public static Vertices CreatePolygon(uint[] data, int width, int height)
        {
            Func<int, int, bool> solid = (x, y) => x >= 0 && y >= 0 && x < width && y < height && data[y * width + x] >> 24 >= 20;
            int start = Array.FindIndex(data, p => p >> 24 >= 20);
            if (start < 0 || width <= 0) return new Vertices { Vector2.Zero, new Vector2(0, height), new Vector2(width, height), new Vector2(width, 0) };
            // Walk the pixel corners with the solid pixels on the right; directions E, S, W, N.
            int[] dx = { 1, 0, -1, 0 }, dy = { 0, 1, 0, -1 }, rx = { 0, -1, -1, 0 }, ry = { 0, 0, -1, -1 };
            int cx = start % width, cy = start / width, sx = cx, sy = cy, d = 0;
            List<Vector2> path = new List<Vector2>();
            do
            {
                int l = (d + 3) % 4;
                int nd = !solid(cx + rx[d], cy + ry[d]) ? (d + 1) % 4 : solid(cx + rx[l], cy + ry[l]) ? l : d;
                if (nd != d || path.Count == 0) path.Add(new Vector2(cx, cy));
                d = nd; cx += dx[d]; cy += dy[d];
            } while (cx != sx || cy != sy);
            Vertices result = new Vertices();
            Simplify(path, 0, path.Count, result);
            return result.Count < 3 ? new Vertices(path) : result;
        }

        /// <summary>Douglas-Peucker over the closed path from index a up to b (b wraps to 0).</summary>
        static void Simplify(List<Vector2> path, int a, int b, Vertices result)
        {
            Vector2 p = path[a], q = path[b % path.Count], e = q - p;
            float best = 1.5f; int k = -1;
            for (int i = a + 1; i < b; i++)
            {
                Vector2 v = path[i] - p;
                float dist = e == Vector2.Zero ? v.Length() : Math.Abs(v.X * e.Y - v.Y * e.X) / e.Length();
                if (dist > best) { best = dist; k = i; }
            }
            if (k < 0) { result.Add(p); return; }
            Simplify(path, a, k, result);
            Simplify(path, k, b, result);
        }
    }
}
