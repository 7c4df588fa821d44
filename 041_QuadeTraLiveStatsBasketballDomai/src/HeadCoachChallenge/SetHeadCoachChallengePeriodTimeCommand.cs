/*
 * Command that sets or changes the clock time of an existing head coach challenge. The challenge
 * is found by its integer id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge
{
    [DataContract]
    public sealed class SetHeadCoachChallengePeriodTimeCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "headCoachChallengeId")]
        public int HeadCoachChallengeId { get; set; }

        /// <summary>
        /// Optional: a command without clockTime deserializes with a null value. The constructor
        /// also accepts null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        public SetHeadCoachChallengePeriodTimeCommand()
        {
        }

        public SetHeadCoachChallengePeriodTimeCommand(Guid commandId, Guid correlationId, string fixtureId,
            int headCoachChallengeId, ClockTime clockTime)
            : base(commandId, correlationId, fixtureId)
        {
            HeadCoachChallengeId = headCoachChallengeId;
            ClockTime = clockTime;
        }
    }
}
