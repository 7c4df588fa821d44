/*
 * Event that carries details for both teams using the TeamDetails type from the Obsoletes
 * namespace. GameSetupV1Translator.ExtractTeamDetails converts that type into the Shared.GameSetup
 * one.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Obsoletes;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class TeamDetailsUpdatedEvent : VolleyballEvent
{
    [DataMember(Name = "teamOneDetails")] public TeamDetails TeamOneDetails { get; set; }
    [DataMember(Name = "teamTwoDetails")] public TeamDetails TeamTwoDetails { get; set; }

    public TeamDetailsUpdatedEvent() { }

    public TeamDetailsUpdatedEvent(TeamDetails teamOneDetails, TeamDetails teamTwoDetails)
    {
        TeamOneDetails = teamOneDetails;
        TeamTwoDetails = teamTwoDetails;
    }
}
