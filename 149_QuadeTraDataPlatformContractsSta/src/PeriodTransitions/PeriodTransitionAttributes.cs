/*
 * Period transition payload holding optional shot clock and wall clock readings beside the
 * inherited IsCompleted flag.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.PeriodTransitions
{
    public sealed class PeriodTransitionAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
    }
}
