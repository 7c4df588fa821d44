/*
 * Challenge payload: optional shot clock and wall clock readings, plus a nullable reason, type and
 * outcome, any of which may be absent.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Challenges
{
    public sealed class ChallengeAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        public ChallengeReason? Reason { get; set; }
        public ChallengeType? Type { get; set; }
        public ChallengeOutcome? Outcome { get; set; }
    }
}
