/*
 * Possession arrow change payload holding only optional shot clock and wall clock readings beside
 * the inherited IsCompleted flag.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.PossessionArrowChanges
{
    public sealed class PossessionArrowChangeAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
    }
}
