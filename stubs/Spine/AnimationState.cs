// Stand-in for the Spine runtime core: animation state. Animations are only the names in the skeleton file; none moves a bone.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationStateData
    {
        internal readonly SkeletonData SkeletonData;

        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }

        /// <summary>Both names must be animations of the skeleton; the mix itself is not kept.</summary>
        public void SetMix(string fromName, string toName, float duration)
        {
            Find(fromName);
            Find(toName);
        }

        internal string Find(string animationName)
        {
            if (!SkeletonData.Animations.Contains(animationName))
                throw new ArgumentException("Animation not found: " + animationName);
            return animationName;
        }
    }

    /// <summary>The animation playing on one track.</summary>
    public class TrackEntry
    {
        internal string Animation;
        internal bool Loop;
    }

    public class AnimationState
    {
        readonly AnimationStateData data;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            this.data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { Animation = data.Find(animationName), Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Null when nothing was set on the track.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }

        /// <summary>Nothing to advance: the animations have no timelines.</summary>
        public void Update(float delta)
        {
        }

        /// <summary>Leaves the skeleton in its setup pose.</summary>
        public void Apply(Skeleton skeleton)
        {
        }
    }
}
