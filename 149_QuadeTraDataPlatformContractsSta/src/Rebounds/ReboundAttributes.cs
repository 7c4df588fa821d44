/*
 * Rebound payload: optional clock readings, an optional rebound type, and string ShotId and
 * FreeThrowId fields for referencing related events.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Rebounds
{
    public sealed class ReboundAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        public ReboundType? Type { get; set; }
        public string ShotId { get; set; }
        public string FreeThrowId { get; set; }
    }
}
