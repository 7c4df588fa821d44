/*
 * Command that registers a new head coach challenge for a team, optionally with the clock time
 * when it happened. The team id is required. The clock time may be absent and is then null.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge
{
    [DataContract]
    public sealed class RegisterHeadCoachChallengeCommand : AltavelCommand
    {
        /// <summary>
        /// The constructor stores whatever clock time is passed, including null. There is no guard,
        /// unlike the jump ball recovery command.
        /// </summary>
        [DataMember(IsRequired = false, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        public RegisterHeadCoachChallengeCommand()
        {
        }

        public RegisterHeadCoachChallengeCommand(Guid commandId, Guid correlationId, string fixtureId,
            ClockTime clockTime, TeamId teamId)
            : base(commandId, correlationId, fixtureId)
        {
            ClockTime = clockTime;
            TeamId = teamId;
        }
    }
}
