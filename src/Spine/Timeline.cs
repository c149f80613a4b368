/*
 * Interface with one Apply method, taking a Skeleton, two times, an event list and an alpha.
 */
using System.Collections.Generic;

namespace Spine
{
    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
    }
}
