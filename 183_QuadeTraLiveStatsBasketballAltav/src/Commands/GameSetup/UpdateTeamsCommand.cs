/*
 * Supplies the general details and member lists of both teams of a fixture. All four members are
 * optional, so any of them may be null, and each Team1 or Team2 value belongs with the matching
 * team slot.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateTeamsCommand : AltavelCommand
    {
        [DataMember(IsRequired = false, Name = "team1Details")]
        public TeamGeneralInfo Team1Details { get; }
        
        [DataMember(IsRequired = false, Name = "team2Details")]
        public TeamGeneralInfo Team2Details { get; }
        
        [DataMember(IsRequired = false, Name = "team1Members")]
        public TeamMember[] Team1Members { get; }

        [DataMember(IsRequired = false, Name = "team2Members")]
        public TeamMember[] Team2Members { get; }

        /// <summary>
        /// Details come before the member arrays in the parameter list, with team 1 before team 2
        /// in each pair; the arrays are stored by reference, not copied.
        /// </summary>
        public UpdateTeamsCommand(Guid commandId, Guid correlationId, string fixtureId, TeamGeneralInfo team1Details, TeamGeneralInfo team2Details, TeamMember[] team1Members, TeamMember[] team2Members) : base(commandId, correlationId, fixtureId)
        {
            Team1Details = team1Details;
            Team2Details = team2Details;
            Team1Members = team1Members;
            Team2Members = team2Members;
        }
    }
}
