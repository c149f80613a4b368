// Replacement for the ProjectMercury particle engine, written from the game's calls: the emitters.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Modifiers;

namespace ProjectMercury.Emitters
{
    /// <summary>The only blend the game uses; the renderer always draws additively.</summary>
    public enum EmitterBlendMode { Add }

    /// <summary>
    /// Releases particles with the Release* ranges and ages them over Term seconds; at most Budget
    /// are alive, further releases are dropped.
    /// </summary>
    public abstract class Emitter
    {
        public string Name, ParticleTextureAssetPath;
        public int Budget, ReleaseQuantity;
        public float Term;
        public bool Enabled;
        public Range ReleaseSpeed, ReleaseOpacity, ReleaseScale;
        public ColourRange ReleaseColour;
        public RotationRange ReleaseRotation;
        public EmitterBlendMode BlendMode;
        public readonly ModifierCollection Modifiers = new ModifierCollection();
        internal Texture2D ParticleTexture;
        /// <summary>The live particles are Particles[0..ActiveCount).</summary>
        internal Particle[] Particles;
        internal int ActiveCount;

        /// <summary>A release point relative to the trigger position.</summary>
        protected abstract Vector3 Offset();

        internal void Trigger(Vector3 position, Vector3 velocity)
        {
            if (!Enabled)
                return;
            for (int i = 0; i < ReleaseQuantity && ActiveCount < Particles.Length; i++)
            {
                float angle = (float)(Random.Shared.NextDouble() * MathHelper.TwoPi);
                Particles[ActiveCount++] = new Particle
                {
                    Position = position + Offset(),
                    Velocity = velocity + new Vector3(MathF.Cos(angle), MathF.Sin(angle), 0) * ReleaseSpeed.Sample(),
                    Rotation = new Vector3(ReleaseRotation.Pitch.Sample(), ReleaseRotation.Yaw.Sample(), ReleaseRotation.Roll.Sample()),
                    Colour = new Vector3(ReleaseColour.Red.Sample(), ReleaseColour.Green.Sample(), ReleaseColour.Blue.Sample()),
                    Opacity = ReleaseOpacity.Sample(),
                    Scale = ReleaseScale.Sample(),
                };
            }
        }

        /// <summary>Ages and moves every particle, removes those past their term, then runs the modifiers.</summary>
        internal void Update(float deltaSeconds)
        {
            for (int i = 0; i < ActiveCount; i++)
            {
                Particles[i].Age += deltaSeconds / Term;
                if (Particles[i].Age >= 1)
                {
                    Particles[i--] = Particles[--ActiveCount];
                    continue;
                }
                Particles[i].Position += Particles[i].Velocity * deltaSeconds;
                foreach (Modifier modifier in Modifiers)
                    modifier.Process(ref Particles[i]);
            }
        }
    }

    /// <summary>Releases particles anywhere in a Width x Height x Depth box centred on the trigger point.</summary>
    public class BoxEmitter : Emitter
    {
        public float Width, Height, Depth;
        /// <summary>The box's rotation; the game keeps it at zero, so it is not applied.</summary>
        public Vector3 Rotation;

        protected override Vector3 Offset()
        {
            return new Vector3(new Range(-Width, Width).Sample(), new Range(-Height, Height).Sample(), new Range(-Depth, Depth).Sample()) * 0.5f;
        }
    }
}
