/*
 * Free throw payload with clocks, points, success, attempt sequence, qualifiers, a foul event ID
 * and an assister flag.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.FreeThrows
{
    public sealed class FreeThrowAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        /// <summary>
        /// Unlike the nullable fields, Points reads as zero when unset.
        /// </summary>
        public int Points { get; set; }
        public bool? IsSuccessful { get; set; }
        public int? AttemptSequence { get; set; }
        public FreeThrowQualifier[] Qualifiers { get; set; }
        public string FoulId { get; set; }
        public bool? HasAssister { get; set; }
    }
}
