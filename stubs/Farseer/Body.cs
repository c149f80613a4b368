// Replacement for Farseer Physics 2.x, written from the game's calls: a rigid body in pixels, y down, clockwise-positive angles.
using System;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    /// <summary>
    /// A rigid body. Forces and torques act on the next step; impulses queued by ApplyImpulse act
    /// at the start of the next step; ApplyAngularImpulse and velocity writes act at once.
    /// </summary>
    public class Body
    {
        internal Vector2 position, force, impulse, biasV;
        internal float totalRotation, torque, biasW, mass = 1, moi = 1;
        internal bool inSim, isStatic;
        internal float InvMass = 1, InvI = 1;
        public Vector2 LinearVelocity;
        public float AngularVelocity;
        public bool IgnoreGravity, IsAutoIdle, Enabled = true;
        public object Tag;
        public float LinearDragCoefficient = .001f, RotationalDragCoefficient = .001f;

        public Vector2 Position { get { return position; } set { position = value; } }
        /// <summary>Wrapped to [0, 2π).</summary>
        public float Rotation
        {
            get { float r = totalRotation % MathHelper.TwoPi; return r < 0 ? r + MathHelper.TwoPi : r; }
            set { totalRotation = value; }
        }
        /// <summary>The unwrapped angle.</summary>
        public float TotalRotation { get { return totalRotation; } }
        /// <summary>+∞ makes the body immovable by contacts and joints while it keeps its own velocity.</summary>
        public float Mass { get { return mass; } set { mass = value; Refresh(); } }
        public float MomentOfInertia { get { return moi; } set { moi = value; Refresh(); } }
        public bool IsStatic { get { return isStatic; } set { isStatic = value; Refresh(); } }

        void Refresh()
        {
            InvMass = isStatic || !(mass > 0) || float.IsInfinity(mass) ? 0 : 1 / mass;
            InvI = isStatic || !(moi > 0) || float.IsInfinity(moi) ? 0 : 1 / moi;
        }

        public void ApplyForce(Vector2 f) { force += f; }
        public void ApplyForceAtWorldPoint(Vector2 f, Vector2 point) { force += f; torque += Cross(point - position, f); }
        public void ApplyForceAtLocalPoint(Vector2 f, Vector2 point) { ApplyForceAtWorldPoint(f, LocalToWorld(point)); }
        public void ApplyTorque(float t) { torque += t; }
        public void ApplyImpulse(Vector2 j) { impulse += j; }
        public void ApplyAngularImpulse(float j) { if (InvI > 0) AngularVelocity += j * InvI; }

        public void ResetDynamics()
        {
            LinearVelocity = force = impulse = Vector2.Zero;
            AngularVelocity = torque = 0;
        }

        internal Vector2 LocalToWorld(Vector2 p) { return Rotate(p, totalRotation) + position; }
        internal static Vector2 Rotate(Vector2 v, float a) { float c = (float)Math.Cos(a), s = (float)Math.Sin(a); return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y); }
        internal static float Cross(Vector2 a, Vector2 b) { return a.X * b.Y - a.Y * b.X; }
        internal static Vector2 Cross(float w, Vector2 r) { return new Vector2(-w * r.Y, w * r.X); }

        /// <summary>Velocity of b at rb relative to a at ra; bias picks the position-correcting velocities.</summary>
        internal static Vector2 RelativeVelocity(Body a, Body b, Vector2 ra, Vector2 rb, bool bias = false)
        {
            return bias ? b.biasV + Cross(b.biasW, rb) - a.biasV - Cross(a.biasW, ra)
                : b.LinearVelocity + Cross(b.AngularVelocity, rb) - a.LinearVelocity - Cross(a.AngularVelocity, ra);
        }

        /// <summary>Applies impulse p to b at rb and -p to a at ra.</summary>
        internal static void Apply(Body a, Body b, Vector2 ra, Vector2 rb, Vector2 p, bool bias = false)
        {
            if (bias)
            {
                a.biasV -= p * a.InvMass; a.biasW -= Cross(ra, p) * a.InvI;
                b.biasV += p * b.InvMass; b.biasW += Cross(rb, p) * b.InvI;
                return;
            }
            a.LinearVelocity -= p * a.InvMass; a.AngularVelocity -= Cross(ra, p) * a.InvI;
            b.LinearVelocity += p * b.InvMass; b.AngularVelocity += Cross(rb, p) * b.InvI;
        }

        internal static void ApplyAngular(Body a, Body b, float p, bool bias = false)
        {
            if (bias) { a.biasW -= p * a.InvI; b.biasW += p * b.InvI; }
            else { a.AngularVelocity -= p * a.InvI; b.AngularVelocity += p * b.InvI; }
        }
    }
}
