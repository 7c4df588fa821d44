/*
 * Foul payload: optional shot and wall clocks, free throws awarded, foul type and a HasFoulOn
 * flag, plus an array of qualifiers that starts null.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Fouls
{
    public sealed class FoulAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        public int? FreeThrowsAwarded { get; set; }
        public FoulType? Type { get; set; }
        public FoulQualifier[] Qualifiers { get; set; }
        public bool? HasFoulOn { get; set; }
    }
}
