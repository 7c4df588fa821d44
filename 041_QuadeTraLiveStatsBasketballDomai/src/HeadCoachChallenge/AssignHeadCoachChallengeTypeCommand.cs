/*
 * Command that assigns a sub-type to an existing head coach challenge, which is identified by its
 * integer id. Both the id and the sub-type are required contract members and are set by the full
 * constructor.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge
{
    [DataContract]
    public sealed class AssignHeadCoachChallengeTypeCommand : AltavelCommand
    {
        /// <summary>
        /// Refers to a challenge created earlier. A value of 0 or an unknown id is passed through
        /// unchanged.
        /// </summary>
        [DataMember(IsRequired = true, Name = "headCoachChallengeId")]
        public int HeadCoachChallengeId { get; set; }

        [DataMember(IsRequired = true, Name = "subType")]
        public HeadCoachChallengeSubType SubType { get; set; }

        public AssignHeadCoachChallengeTypeCommand()
        {
        }

        public AssignHeadCoachChallengeTypeCommand(Guid commandId, Guid correlationId, string fixtureId,
            int headCoachChallengeId, HeadCoachChallengeSubType subType)
            : base(commandId, correlationId, fixtureId)
        {
            HeadCoachChallengeId = headCoachChallengeId;
            SubType = subType;
        }
    }
}
