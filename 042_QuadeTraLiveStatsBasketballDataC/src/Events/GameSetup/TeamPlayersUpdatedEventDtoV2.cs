/*
 * Replaces the player list of one team in a fixture and sends the shirt set the players wear.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

[DataContract]
public class TeamPlayersUpdatedEventDtoV2 : EventDto
{
    public TeamPlayersUpdatedEventDtoV2()
    {
    }

    public TeamPlayersUpdatedEventDtoV2(
        string fixtureId, TeamIdDto teamId, PlayerInfoDtoV2[] players, ShirtSetDto shirtSet = ShirtSetDto.Unknown)
    {
        FixtureId = fixtureId;
        TeamId = teamId;
        // Stores the caller's array itself, with no copy and no null check, unlike the flag
        // events, which copy into new arrays.
        Players = players;
        ShirtSet = shirtSet;
    }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "shirtSet")]
    public ShirtSetDto ShirtSet { get; set; }
        
    [DataMember(Name = "players")]
    public PlayerInfoDtoV2[] Players { get; set; }
}
