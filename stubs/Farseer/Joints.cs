// Replacement for Farseer Physics 2.x, written from the game's calls: revolute, angle-limit and angle joints solved by sequential impulses.
using System;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// A constraint between two bodies. It does nothing while either body is out of the
    /// simulator or both are disabled.
    /// </summary>
    public abstract class Joint
    {
        internal Body Body1, Body2;
        public float BiasFactor = .2f, Softness;

        internal bool Active { get { return Body1.inSim && Body2.inSim && (Body1.Enabled || Body2.Enabled); } }
        internal abstract void PreStep(float invDt);
        internal abstract void Solve();
    }

    /// <summary>Pins two bodies together at a world point captured at creation.</summary>
    public class RevoluteJoint : Joint
    {
        Vector2 la1, la2, r1, r2, p, bias;
        float k11, k12, k22;

        internal RevoluteJoint(Body b1, Body b2, Vector2 anchor)
        {
            Body1 = b1; Body2 = b2;
            la1 = Body.Rotate(anchor - b1.position, -b1.totalRotation);
            la2 = Body.Rotate(anchor - b2.position, -b2.totalRotation);
        }

        /// <summary>The anchor in world coordinates, following the first body.</summary>
        public Vector2 CurrentAnchor { get { return Body1.position + Body.Rotate(la1, Body1.totalRotation); } }

        internal override void PreStep(float invDt)
        {
            Body b1 = Body1, b2 = Body2;
            r1 = Body.Rotate(la1, b1.totalRotation); r2 = Body.Rotate(la2, b2.totalRotation);
            float m = b1.InvMass + b2.InvMass, i1 = b1.InvI, i2 = b2.InvI;
            float a = m + i1 * r1.Y * r1.Y + i2 * r2.Y * r2.Y, b = -i1 * r1.X * r1.Y - i2 * r2.X * r2.Y, d = m + i1 * r1.X * r1.X + i2 * r2.X * r2.X;
            float det = a * d - b * b;
            if (det <= 0) { k11 = k12 = k22 = 0; p = Vector2.Zero; return; }
            k11 = d / det; k12 = -b / det; k22 = a / det;
            bias = -BiasFactor * invDt * (b2.position + r2 - b1.position - r1);
            Body.Apply(b1, b2, r1, r2, p);
        }

        internal override void Solve()
        {
            Vector2 j = Mul(-Body.RelativeVelocity(Body1, Body2, r1, r2));
            p += j;
            Body.Apply(Body1, Body2, r1, r2, j);
            Body.Apply(Body1, Body2, r1, r2, Mul(bias - Body.RelativeVelocity(Body1, Body2, r1, r2, true)), true);
        }

        Vector2 Mul(Vector2 v) { return new Vector2(k11 * v.X + k12 * v.Y, k12 * v.X + k22 * v.Y); }
    }

    /// <summary>
    /// Keeps Body2.TotalRotation - Body1.TotalRotation within [lower, upper]; equal bounds hold
    /// the angle fixed.
    /// </summary>
    public class AngleLimitJoint : Joint
    {
        float lower, upper, m;
        // Velocity and position-correction targets and accumulated impulses for each bound.
        float[] t = new float[4], acc = new float[4];

        internal AngleLimitJoint(Body b1, Body b2, float lo, float hi) { Body1 = b1; Body2 = b2; lower = lo; upper = hi; }

        internal override void PreStep(float invDt)
        {
            float i = Body1.InvI + Body2.InvI;
            m = i > 0 ? 1 / i : 0;
            float c = Body2.totalRotation - Body1.totalRotation;
            // A bound may be approached up to the bound in this step; a violation is corrected by BiasFactor.
            t[0] = Math.Min(0, (lower - c) * invDt); t[1] = Math.Max(0, BiasFactor * (lower - c) * invDt);
            t[2] = Math.Max(0, (upper - c) * invDt); t[3] = Math.Min(0, BiasFactor * (upper - c) * invDt);
            acc[1] = acc[3] = 0;
            Body.ApplyAngular(Body1, Body2, acc[0] + acc[2]);
        }

        internal override void Solve()
        {
            for (int k = 0; k < 4; k++)
            {
                bool bias = (k & 1) == 1;
                float w = bias ? Body2.biasW - Body1.biasW : Body2.AngularVelocity - Body1.AngularVelocity;
                float old = acc[k], n = old + m * (t[k] - w);
                acc[k] = k < 2 ? Math.Max(0, n) : Math.Min(0, n);
                Body.ApplyAngular(Body1, Body2, acc[k] - old, bias);
            }
        }
    }

    /// <summary>Drives Body2.TotalRotation - Body1.TotalRotation toward TargetAngle.</summary>
    public class AngleJoint : Joint
    {
        public float TargetAngle;
        float p, t, m;

        internal AngleJoint(Body b1, Body b2) { Body1 = b1; Body2 = b2; }

        internal override void PreStep(float invDt)
        {
            float i = Body1.InvI + Body2.InvI;
            m = i > 0 ? 1 / i : 0;
            t = BiasFactor * invDt * (TargetAngle - (Body2.totalRotation - Body1.totalRotation));
            Body.ApplyAngular(Body1, Body2, p);
        }

        internal override void Solve()
        {
            float j = -m * (Body2.AngularVelocity - Body1.AngularVelocity);
            p += j;
            Body.ApplyAngular(Body1, Body2, j);
            Body.ApplyAngular(Body1, Body2, m * (t - (Body2.biasW - Body1.biasW)), true);
        }
    }
}
