/*
 * Command that inserts a head coach challenge at a position relative to existing game actions and
 * at a given insert time. Both of these go to the base insert command. The team and outcome are
 * required, while the clock time and sub-type are optional.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge
{
    [DataContract]
    public sealed class InsertHeadCoachChallengeCommand : InsertGameActionCommand
    {
        /// <summary>
        /// Not a constructor parameter, so it stays null unless assigned afterwards or supplied in
        /// serialized input.
        /// </summary>
        [DataMember(IsRequired = false, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "outcome")]
        public HeadCoachChallengeOutcome Outcome { get; set; }

        [DataMember(IsRequired = false, Name = "subType")]
        public HeadCoachChallengeSubType? SubType { get; set; }

        public InsertHeadCoachChallengeCommand()
        {
        }

        /// <summary>
        /// Unlike the edit command, sub-type here is optional on the wire. A missing value
        /// deserializes as null.
        /// </summary>
        public InsertHeadCoachChallengeCommand(Guid commandId, Guid correlationId, string fixtureId,
            GameActionRelativePosition position, InsertTime insertTime, TeamId teamId,
            HeadCoachChallengeOutcome outcome, HeadCoachChallengeSubType? subType)
            : base(commandId, correlationId, fixtureId, position, insertTime)
        {
            TeamId = teamId;
            Outcome = outcome;
            SubType = subType;
        }
    }
}
