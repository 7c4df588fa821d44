/*
 * Event that carries details for both teams using the Shared.GameSetup TeamDetails type, which is
 * the target type of GameSetupV1Translator.ExtractTeamDetails.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class TeamDetailsUpdatedEventV2 : VolleyballEvent
{
    [DataMember(Name = "teamOneDetails")] public TeamDetails TeamOneDetails { get; set; }
    [DataMember(Name = "teamTwoDetails")] public TeamDetails TeamTwoDetails { get; set; }

    public TeamDetailsUpdatedEventV2() { }

    public TeamDetailsUpdatedEventV2(TeamDetails teamOneDetails, TeamDetails teamTwoDetails)
    {
        TeamOneDetails = teamOneDetails;
        TeamTwoDetails = teamTwoDetails;
    }
}
