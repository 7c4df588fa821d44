/*
 * Event carrying the player list of one team in a fixture, together with its shirt set; it is
 * marked obsolete.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public class TeamPlayersUpdatedEventDto : EventDto
{
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "shirtSet")]
    public ShirtSetDto ShirtSet { get; set; }

    [DataMember(Name = "players")]
    public PlayerInfoDto[]? Players { get; set; }

    public TeamPlayersUpdatedEventDto()
    {
    }

    /// <summary>
    /// When shirtSet is omitted it becomes ShirtSetDto.Unknown, while the parameterless constructor
    /// leaves the enum's zero value; players is stored by reference and may be null.
    /// </summary>
    public TeamPlayersUpdatedEventDto(string fixtureId, TeamIdDto teamId, PlayerInfoDto[]? players, ShirtSetDto shirtSet = ShirtSetDto.Unknown)
    {
        FixtureId = fixtureId;
        TeamId = teamId;
        Players = players;
        ShirtSet = shirtSet;
    }
}
