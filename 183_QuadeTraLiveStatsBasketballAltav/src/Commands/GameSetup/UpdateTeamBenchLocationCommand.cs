/*
 * Sets which Location a team's bench occupies for a fixture. Both the team id and the bench
 * location are required members, stored as passed and read-only afterwards.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateTeamBenchLocationCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }
        
        [DataMember(IsRequired = true, Name = "benchLocation")]
        public Location BenchLocation { get; }

        public UpdateTeamBenchLocationCommand(Guid commandId, Guid correlationId, string fixtureId, TeamId teamId, Location benchLocation) : base(commandId, correlationId, fixtureId)
        {
            TeamId = teamId;
            BenchLocation = benchLocation;
        }
    }
}
