/*
 * Command that edits a recorded head coach challenge action. The base edit command receives the
 * game action id and the review flag. This class adds the clock time, team, outcome and optional
 * sub-type, and its constructor assigns all four after the base call.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge
{
    [DataContract]
    public sealed class EditHeadCoachChallengeCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = false, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "outcome")]
        public HeadCoachChallengeOutcome Outcome { get; set; }

        /// <summary>
        /// Marked required but nullable: the member must appear in the input, yet its value may be
        /// null to mean no sub-type.
        /// </summary>
        [DataMember(IsRequired = true, Name = "subType")]
        public HeadCoachChallengeSubType? SubType { get; set; }

        public EditHeadCoachChallengeCommand()
        {
        }

        /// <summary>
        /// gameActionId and isFlaggedForReview go to the base edit command. A null
        /// isFlaggedForReview is forwarded as null.
        /// </summary>
        public EditHeadCoachChallengeCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId,
            ClockTime clockTime, TeamId teamId, HeadCoachChallengeOutcome outcome, HeadCoachChallengeSubType? subType,
            bool? isFlaggedForReview)
            : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            ClockTime = clockTime;
            TeamId = teamId;
            Outcome = outcome;
            SubType = subType;
        }
    }
}
