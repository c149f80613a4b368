// Replacement for Farseer Physics 2.x, written from the game's calls: the world step with queued adds and removes and a sequential-impulse solver.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// The world. Adds and removes are queued and applied at the start of the next Update or by
    /// ProcessAddedAndRemoved; changed collections are replaced, never edited in place, so they
    /// may be enumerated from other threads and from collision handlers.
    /// </summary>
    public class PhysicsSimulator
    {
        /// <summary>The contacts of one touching pair, kept between steps for warm starting.</summary>
        class Arbiter
        {
            public Geom A, B;
            public ContactList Contacts;
            public float Friction, Restitution;
        }

        readonly Vector2 gravity;
        readonly List<KeyValuePair<object, bool>> queue = new List<KeyValuePair<object, bool>>();
        List<Body> bodies = new List<Body>();
        List<Geom> geoms = new List<Geom>();
        List<Joint> joints = new List<Joint>();
        Dictionary<long, Arbiter> arbiters = new Dictionary<long, Arbiter>();

        public bool Enabled = true;
        public int Iterations = 15;
        public float AllowedPenetration = .05f;
        const int SubSteps = 8;

        public PhysicsSimulator(Vector2 gravity) { this.gravity = gravity; }

        public Vector2 Gravity { get { return gravity; } }
        public List<Geom> GeomList { get { return geoms; } }

        public void Add(Body body) { Queue(body, true); }
        public void Add(Geom geom) { Queue(geom, true); }
        public void Add(Joint joint) { Queue(joint, true); }
        public void Remove(Body body) { Queue(body, false); }
        public void Remove(Geom geom) { Queue(geom, false); }
        public void Remove(Joint joint) { Queue(joint, false); }
        /// <summary>
        /// In this stub the body is empty, so the spring is never removed; in Farseer 2.x, Remove
        /// takes the spring out of the simulator like the other Remove overloads.
        /// </summary>
        public void Remove(LinearSpring spring) { }

        void Queue(object o, bool add) { lock (queue) queue.Add(new KeyValuePair<object, bool>(o, add)); }

        /// <summary>Drops every body, geom, joint and contact; settings stay.</summary>
        public void Clear()
        {
            lock (queue) queue.Clear();
            foreach (Body b in bodies) b.inSim = false;
            bodies = new List<Body>(); geoms = new List<Geom>(); joints = new List<Joint>();
            arbiters = new Dictionary<long, Arbiter>();
        }

        /// <summary>Applies the queued adds and removes in order; duplicates and unknown objects are ignored.</summary>
        public void ProcessAddedAndRemoved()
        {
            KeyValuePair<object, bool>[] items;
            lock (queue) { items = queue.ToArray(); queue.Clear(); }
            if (items.Length == 0) return;
            List<Body> b = new List<Body>(bodies); List<Geom> g = new List<Geom>(geoms); List<Joint> j = new List<Joint>(joints);
            foreach (var item in items)
            {
                if (item.Key is Body body) { Change(b, body, item.Value); body.inSim = item.Value; }
                else if (item.Key is Geom geom) Change(g, geom, item.Value);
                else Change(j, (Joint)item.Key, item.Value);
            }
            bodies = b; geoms = g; joints = j;
        }

        static void Change<T>(List<T> list, T o, bool add)
        {
            if (!add) list.Remove(o);
            else if (!list.Contains(o)) list.Add(o);
        }

        /// <summary>
        /// Applies the queued adds and removes, then, while Enabled, one step of dt (the game's
        /// scaled seconds). Forces and impulses gathered since the last call act on this step only.
        /// </summary>
        public void Update(float dt)
        {
            ProcessAddedAndRemoved();
            List<Body> bodies = this.bodies;
            if (Enabled && dt > 0) Step(bodies, dt);
            foreach (Body b in bodies) { b.force = b.impulse = Vector2.Zero; b.torque = 0; }
        }

        /// <summary>Contacts are found and reported once, then the step is solved in SubSteps equal parts.</summary>
        void Step(List<Body> bodies, float dt)
        {
            Collide(geoms);
            List<Joint> active = joints.FindAll(x => x.Active);
            float h = dt / SubSteps, invH = 1 / h;
            // This stub splits each Update into SubSteps equal integrations and finds contacts
            // only once before them, while Farseer 2.x integrates a whole Update as a single step.
            for (int s = 0; s < SubSteps; s++)
            {
                foreach (Body b in bodies)
                {
                    b.biasV = Vector2.Zero; b.biasW = 0;
                    if (!b.Enabled || b.IsStatic) continue;
                    // Bodies of infinite mass take no forces, which would give ∞·0.
                    if (b.InvMass > 0)
                    {
                        if (s == 0) b.LinearVelocity += b.impulse * b.InvMass;
                        b.LinearVelocity += (b.force - b.LinearVelocity * b.LinearDragCoefficient) * h * b.InvMass;
                        if (!b.IgnoreGravity) b.LinearVelocity += gravity * h;
                    }
                    float w = b.AngularVelocity;
                    if (b.InvI > 0) b.AngularVelocity += (b.torque - w * Math.Abs(w) * b.RotationalDragCoefficient) * h * b.InvI;
                }
                foreach (Joint j in active) j.PreStep(invH);
                foreach (Arbiter a in arbiters.Values) PreStep(a, invH, s == 0);
                for (int i = 0; i < Iterations; i++)
                {
                    foreach (Arbiter a in arbiters.Values) Solve(a);
                    foreach (Joint j in active) j.Solve();
                }
                foreach (Body b in bodies)
                {
                    if (!b.Enabled || b.IsStatic) continue;
                    b.position += (b.LinearVelocity + b.biasV) * h;
                    b.totalRotation += (b.AngularVelocity + b.biasW) * h;
                }
            }
        }

        /// <summary>Finds the touching pairs, calls their handlers and keeps the arbiters of those that respond.</summary>
        void Collide(List<Geom> geoms)
        {
            foreach (Geom g in geoms) g.Refresh();
            Dictionary<long, Arbiter> next = new Dictionary<long, Arbiter>();
            for (int i = 0; i < geoms.Count; i++)
            {
                Geom g1 = geoms[i];
                if (g1.Body.IsStatic) continue;
                for (int k = 0; k < geoms.Count; k++)
                {
                    Geom g2 = geoms[k];
                    if (k == i || (k < i && !g2.Body.IsStatic) || !Accept(g1, g2)) continue;
                    // A is the older geom; normals point from A to B.
                    Geom ga = g1 < g2 ? g1 : g2, gb = ga == g1 ? g2 : g1;
                    ContactList list = new ContactList();
                    gb.VerticesInside(ga, list, -1, 0);
                    ga.VerticesInside(gb, list, 1, 1 << 16);
                    if (list.Count == 0) continue;
                    list.Sort((x, y) => x.Separation.CompareTo(y.Separation));
                    if (list.Count > 4) list.RemoveRange(4, list.Count - 4);
                    if (ga.OnCollision != null && !ga.OnCollision(ga, gb, list)) continue;
                    if (gb.OnCollision != null && !gb.OnCollision(gb, ga, list)) continue;
                    if (!ga.CollisionResponseEnabled || !gb.CollisionResponseEnabled) continue;
                    foreach (Contact c in list)
                    {
                        c.LA = Body.Rotate(c.Position - ga.Body.position, -ga.Body.totalRotation);
                        c.LB = Body.Rotate(c.Position - gb.Body.position, -gb.Body.totalRotation);
                    }
                    long key = (long)ga.id << 32 | (uint)gb.id;
                    Arbiter old;
                    if (arbiters.TryGetValue(key, out old))
                        foreach (Contact c in list)
                        {
                            Contact o = old.Contacts.Find(x => x.Feature == c.Feature);
                            if (o != null) { c.Pn = o.Pn; c.Pt = o.Pt; }
                        }
                    next[key] = new Arbiter
                    {
                        A = ga, B = gb, Contacts = list,
                        Friction = (ga.FrictionCoefficient + gb.FrictionCoefficient) / 2,
                        Restitution = (ga.RestitutionCoefficient + gb.RestitutionCoefficient) / 2
                    };
                }
            }
            arbiters = next;
        }

        static bool Accept(Geom a, Geom b)
        {
            Body x = a.Body, y = b.Body;
            return x.Enabled && y.Enabled && a.CollisionEnabled && b.CollisionEnabled && !(x.IsStatic && y.IsStatic) && x != y
                && ((a.CollisionCategories & b.CollidesWith) != 0 || (b.CollisionCategories & a.CollidesWith) != 0)
                && a.AABB.Intersects(b.AABB);
        }

        /// <summary>Sets up the contacts for one sub-step; their depth follows the bodies' motion since detection.</summary>
        void PreStep(Arbiter arb, float invH, bool first)
        {
            Body a = arb.A.Body, b = arb.B.Body;
            float ma = a.InvMass, mb = b.InvMass, ia = a.InvI, ib = b.InvI;
            foreach (Contact c in arb.Contacts)
            {
                Vector2 n = c.Normal, t = new Vector2(n.Y, -n.X);
                c.R1 = Body.Rotate(c.LA, a.totalRotation); c.R2 = Body.Rotate(c.LB, b.totalRotation);
                float sep = c.Separation + Vector2.Dot(b.position + c.R2 - a.position - c.R1, n);
                float rn1 = Body.Cross(c.R1, n), rn2 = Body.Cross(c.R2, n), rt1 = Body.Cross(c.R1, t), rt2 = Body.Cross(c.R2, t);
                float kn = ma + mb + ia * rn1 * rn1 + ib * rn2 * rn2, kt = ma + mb + ia * rt1 * rt1 + ib * rt2 * rt2;
                c.MassN = kn > 0 ? 1 / kn : 0; c.MassT = kt > 0 ? 1 / kt : 0;
                c.Bias = -.8f * invH * Math.Min(0, sep + AllowedPenetration);
                float vn = Vector2.Dot(Body.RelativeVelocity(a, b, c.R1, c.R2), n);
                if (first) c.Bounce = vn < -1 ? -arb.Restitution * vn : 0;
                c.Pb = 0;
                Body.Apply(a, b, c.R1, c.R2, n * c.Pn + t * c.Pt);
            }
        }

        static void Solve(Arbiter arb)
        {
            Body a = arb.A.Body, b = arb.B.Body;
            foreach (Contact c in arb.Contacts)
            {
                Vector2 n = c.Normal, t = new Vector2(n.Y, -n.X);
                float vn = Vector2.Dot(Body.RelativeVelocity(a, b, c.R1, c.R2), n);
                float p = Math.Max(0, c.Pn + c.MassN * (c.Bounce - vn));
                Body.Apply(a, b, c.R1, c.R2, n * (p - c.Pn));
                c.Pn = p;

                p = Math.Max(0, c.Pb + c.MassN * (c.Bias - Vector2.Dot(Body.RelativeVelocity(a, b, c.R1, c.R2, true), n)));
                Body.Apply(a, b, c.R1, c.R2, n * (p - c.Pb), true);
                c.Pb = p;

                float vt = Vector2.Dot(Body.RelativeVelocity(a, b, c.R1, c.R2), t), max = arb.Friction * c.Pn;
                p = MathHelper.Clamp(c.Pt - c.MassT * vt, -max, max);
                Body.Apply(a, b, c.R1, c.R2, t * (p - c.Pt));
                c.Pt = p;
            }
        }
    }
}
