// Replacement for the ProjectMercury particle engine, written from the game's calls: the modifiers that colour and fade particles.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ProjectMercury.Modifiers
{
    /// <summary>Changes a live particle on every update, from its Age.</summary>
    public abstract class Modifier
    {
        internal abstract void Process(ref Particle particle);
    }

    public class ModifierCollection : List<Modifier> { }

    /// <summary>Blends the colour from InitialColour to FinalColour over the particle's term.</summary>
    public class ColourInterpolator2 : Modifier
    {
        public Vector3 InitialColour, FinalColour;

        internal override void Process(ref Particle particle)
        {
            particle.Colour = Vector3.Lerp(InitialColour, FinalColour, particle.Age);
        }
    }

    /// <summary>Fades the opacity linearly from InitialOpacity to zero over the particle's term.</summary>
    public class OpacityFastFadeModifier : Modifier
    {
        public float InitialOpacity;

        internal override void Process(ref Particle particle)
        {
            particle.Opacity = InitialOpacity * (1 - particle.Age);
        }
    }
}
