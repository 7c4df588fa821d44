/*
 * Event that carries player arrays for both teams using the Player type from the Obsoletes
 * namespace. GameSetupV1Translator.ExtractPlayer converts each entry to the Shared.GameSetup type.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Obsoletes;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class TeamPlayersUpdatedEvent : VolleyballEvent
{
    [DataMember(Name = "teamOnePlayers")] public Player[] TeamOnePlayers { get; set; }
    [DataMember(Name = "teamTwoPlayers")] public Player[] TeamTwoPlayers { get; set; }

    public TeamPlayersUpdatedEvent() { }

    public TeamPlayersUpdatedEvent(Player[] teamOnePlayers, Player[] teamTwoPlayers)
    {
        TeamOnePlayers = teamOnePlayers;
        TeamTwoPlayers = teamTwoPlayers;
    }
}
