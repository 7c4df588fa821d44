/*
 * Command that records the outcome of an already registered head coach challenge. The challenge is
 * identified by its integer id, and the id and outcome are both required contract members.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge
{
    [DataContract]
    public sealed class AssignHeadCoachChallengeOutcomeCommand : AltavelCommand
    {
        /// <summary>
        /// Plain int with no range check. It must match an id from an earlier registration; nothing
        /// here verifies that.
        /// </summary>
        [DataMember(IsRequired = true, Name = "headCoachChallengeId")]
        public int HeadCoachChallengeId { get; set; }

        [DataMember(IsRequired = true, Name = "outcome")]
        public HeadCoachChallengeOutcome Outcome { get; set; }

        public AssignHeadCoachChallengeOutcomeCommand()
        {
        }

        public AssignHeadCoachChallengeOutcomeCommand(Guid commandId, Guid correlationId, string fixtureId,
            int headCoachChallengeId, HeadCoachChallengeOutcome outcome)
            : base(commandId, correlationId, fixtureId)
        {
            HeadCoachChallengeId = headCoachChallengeId;
            Outcome = outcome;
        }
    }
}
