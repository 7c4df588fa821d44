/*
 * Timeout payload: optional shot clock and wall clock readings and an optional timeout type,
 * alongside the inherited IsCompleted flag.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Timeouts
{
    public sealed class TimeoutAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        public TimeoutType? Type { get; set; }
    }
}
