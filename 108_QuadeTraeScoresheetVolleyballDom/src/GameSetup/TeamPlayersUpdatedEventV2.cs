/*
 * Event that carries player arrays for both teams using the Shared.GameSetup Player type, which is
 * the output type of GameSetupV1Translator.ExtractPlayer.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class TeamPlayersUpdatedEventV2 : VolleyballEvent
{
    [DataMember(Name = "teamOnePlayers")] public Player[] TeamOnePlayers { get; set; }
    [DataMember(Name = "teamTwoPlayers")] public Player[] TeamTwoPlayers { get; set; }

    /// <summary>
    /// Uses Array.Empty, so an event built without arguments has two empty arrays, not null ones.
    /// </summary>
    public TeamPlayersUpdatedEventV2()
    {
        TeamOnePlayers = Array.Empty<Player>();
        TeamTwoPlayers = Array.Empty<Player>();
    }

    public TeamPlayersUpdatedEventV2(Player[] teamOnePlayers, Player[] teamTwoPlayers)
    {
        TeamOnePlayers = teamOnePlayers;
        TeamTwoPlayers = teamTwoPlayers;
    }
}
