/*
 * Names the two players taking part in a jump ball, one per team slot. Both ids are required,
 * non-nullable ints stored as passed, and the two are not compared with each other.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class SetupJumpBallCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "team1PlayerId")]
        public int Team1PlayerId { get; }
        
        [DataMember(IsRequired = true, Name = "team2PlayerId")]
        public int Team2PlayerId { get; }

        public SetupJumpBallCommand(Guid commandId, Guid correlationId, string fixtureId, int team1PlayerId, int team2PlayerId) : base(commandId, correlationId, fixtureId)
        {
            Team1PlayerId = team1PlayerId;
            Team2PlayerId = team2PlayerId;
        }
    }
}
