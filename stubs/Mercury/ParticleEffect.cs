// Replacement for the ProjectMercury particle engine, written from the game's calls: the effect, its emitter list, the release ranges and the particle.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using ProjectMercury.Emitters;

namespace ProjectMercury
{
    /// <summary>A named set of emitters that are loaded, triggered and updated together.</summary>
    public class ParticleEffect
    {
        public string Name, Author, Description;
        public EmitterCollection Emitters;

        /// <summary>Loads each emitter's texture from textureDirectory/ParticleTextureAssetPath.</summary>
        public void LoadContent(ContentManager content, string textureDirectory)
        {
            foreach (Emitter emitter in Emitters)
                emitter.ParticleTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(textureDirectory + "/" + emitter.ParticleTextureAssetPath);
        }

        /// <summary>Allocates each emitter's particle buffer of Budget particles.</summary>
        public void Initialise()
        {
            foreach (Emitter emitter in Emitters)
                emitter.Particles = new Particle[emitter.Budget];
        }

        /// <summary>Releases particles around position, each also moving with velocity.</summary>
        public void Trigger(ref Vector3 position, ref Vector3 velocity)
        {
            foreach (Emitter emitter in Emitters)
                emitter.Trigger(position, velocity);
        }

        public void Update(float deltaSeconds)
        {
            foreach (Emitter emitter in Emitters)
                emitter.Update(deltaSeconds);
        }
    }

    public class EmitterCollection : List<Emitter> { }

    /// <summary>One live particle; Age runs from 0 at release to 1 at the end of its term.</summary>
    internal struct Particle
    {
        public Vector3 Position, Velocity, Rotation, Colour;
        public float Opacity, Scale, Age;
    }

    /// <summary>A value drawn uniformly from Minimum to Maximum.</summary>
    public struct Range
    {
        public float Minimum, Maximum;

        public Range(float minimum, float maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        internal float Sample()
        {
            return Minimum + (float)Random.Shared.NextDouble() * (Maximum - Minimum);
        }
    }

    public struct ColourRange
    {
        public Range Red, Green, Blue;
    }

    public struct RotationRange
    {
        public Range Pitch, Yaw, Roll;
    }
}
