/*
 * Applies a timeline to a skeleton between two times, collecting events into a list, given an
 * alpha.
 */
using System.Collections.Generic;

namespace Spine {
    public interface Timeline {
        void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
    }
}
