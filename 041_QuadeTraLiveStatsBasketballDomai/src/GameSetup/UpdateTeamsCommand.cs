/*
 * Command carrying team details and staff member lists for both teams of a fixture. Every payload
 * member is optional, and the constructors set only the base identifiers.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateTeamsCommand : AltavelCommand
    {
        /// <summary>
        /// A null value means the member was not sent. This lets one command update team 1 details
        /// without touching team 2, or send members without details.
        /// </summary>
        [DataMember(IsRequired = false, Name = "team1Details")]
        public TeamGeneralInfo Team1Details { get; set; }

        [DataMember(IsRequired = false, Name = "team2Details")]
        public TeamGeneralInfo Team2Details { get; set; }

        [DataMember(IsRequired = false, Name = "team1Members")]
        public TeamMember[] Team1Members { get; set; }

        [DataMember(IsRequired = false, Name = "team2Members")]
        public TeamMember[] Team2Members { get; set; }

        public UpdateTeamsCommand()
        {
        }

        public UpdateTeamsCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
