/*
 * Carries the details of one challenge: who called it, the reason, the outcome and the effect on
 * the point. All four properties are nullable, so the parameterless constructor leaves each of
 * them null.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class ChallengeContainer
    {
        [DataMember(Name = "caller")]
        public ChallengeCaller? Caller { get; set; }

        [DataMember(Name = "reason")]
        public ChallengeReason? Reason { get; set; }

        [DataMember(Name = "outcome")]
        public ChallengeOutcome? Outcome { get; set; }

        [DataMember(Name = "pointOutcome")]
        public ChallengePointOutcome? PointOutcome { get; set; }

        public ChallengeContainer()
        {
        }

        /// <summary>
        /// The parameters are non-nullable enums, so an instance built here always has all four
        /// properties set.
        /// </summary>
        public ChallengeContainer(
            ChallengeCaller caller,
            ChallengeReason reason,
            ChallengeOutcome outcome,
            ChallengePointOutcome pointOutcome)
        {
            this.Caller = caller;
            this.Reason = reason;
            this.Outcome = outcome;
            this.PointOutcome = pointOutcome;
        }
    }
}
