/*
 * Command that sets up a jump ball between one player from each team. It carries both player ids
 * as required longs.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class SetupJumpBallCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "team1PlayerId")]
        public long Team1PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "team2PlayerId")]
        public long Team2PlayerId { get; set; }

        public SetupJumpBallCommand()
        {
        }

        /// <summary>
        /// Stores the two ids as given. Nothing here checks that they differ or belong to the
        /// matching teams.
        /// </summary>
        public SetupJumpBallCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            long team1PlayerId,
            long team2PlayerId)
            : base(commandId, correlationId, fixtureId)
        {
            Team1PlayerId = team1PlayerId;
            Team2PlayerId = team2PlayerId;
        }
    }
}
