/*
 * Command that places one team's bench at a location. The team id and bench location are both
 * required contract members. The full constructor sets them after the base identifiers.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateTeamBenchLocationCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "benchLocation")]
        public Location BenchLocation { get; set; }

        public UpdateTeamBenchLocationCommand()
        {
        }

        public UpdateTeamBenchLocationCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            TeamId teamId,
            Location benchLocation)
            : base(commandId, correlationId, fixtureId)
        {
            // The team and location are assigned as passed, without any check that the two teams
            // end up on different benches.
            TeamId = teamId;

            BenchLocation = benchLocation;
        }
    }
}
