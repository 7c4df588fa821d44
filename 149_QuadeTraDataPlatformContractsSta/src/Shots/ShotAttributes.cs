/*
 * Shot payload: clocks, points, optional success and shot type, qualifiers, and flags for whether
 * an assister or a blocker is present.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Shots
{
    public sealed class ShotAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as zero.
        /// </summary>
        public int Points { get; set; }
        public bool? IsSuccessful { get; set; }
        public ShotType? Type { get; set; }
        public ShotQualifier[] Qualifiers { get; set; }
        public bool? HasAssister { get; set; }
        public bool? HasBlocker { get; set; }
    }
}
