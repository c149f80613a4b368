// Stand-in for the Spine runtime core: slots and attachments. Skeletons here have none, so SkeletonRenderer draws nothing.
namespace Spine
{
    public class SlotData
    {
        public bool AdditiveBlending { get; }
    }

    public class Slot
    {
        public Attachment Attachment { get; }
        public SlotData Data { get; }
        public Bone Bone { get; }
        public float R { get; } = 1;
        public float G { get; } = 1;
        public float B { get; } = 1;
        public float A { get; } = 1;
    }

    public abstract class Attachment
    {
    }

    public class RegionAttachment : Attachment
    {
        /// <summary>An AtlasRegion in the real runtime.</summary>
        public object RendererObject { get; }
        /// <summary>8 floats in the order TL, BL, BR, TR.</summary>
        public float[] UVs { get; } = new float[8];

        public void ComputeWorldVertices(float x, float y, Bone bone, float[] worldVertices)
        {
        }
    }

    /// <summary>An animation event; only src/Spine/Timeline.cs names it.</summary>
    public class Event
    {
    }
}
