/*
 * Command that sets the direction one team shoots toward, expressed with the same Location type
 * used for bench placement. The team id and direction are required contract members.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateTeamShootingDirectionCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "shootingDirection")]
        public Location ShootingDirection { get; set; }

        public UpdateTeamShootingDirectionCommand()
        {
        }

        public UpdateTeamShootingDirectionCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            TeamId teamId,
            Location shootingDirection)
            : base(commandId, correlationId, fixtureId)
        {
            // Both values are stored unchecked. Any pairing with the other team's direction is
            // left to the code that handles the command.
            TeamId = teamId;
            ShootingDirection = shootingDirection;
        }
    }
}
