/*
 * Sets a team's shooting direction for a fixture as a Location value, the same type the bench
 * location command uses. The team id and the direction are both required and are read-only once
 * set.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateTeamShootingDirectionCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }
        
        [DataMember(IsRequired = true, Name = "shootingDirection")]
        public Location ShootingDirection { get; }

        public UpdateTeamShootingDirectionCommand(Guid commandId, Guid correlationId, string fixtureId, TeamId teamId, Location shootingDirection) : base(commandId, correlationId, fixtureId)
        {
            TeamId = teamId;
            ShootingDirection = shootingDirection;
        }
    }
}
