/*
 * Event carrying the general game details of a fixture; it is marked obsolete, so each use raises
 * a compiler warning.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public class GeneralGameDetailsUpdatedEventDto : EventDto
{
    [DataMember(Name = "gameDetails")]
    public GeneralGameInfoDto? GameDetails { get; set; }

    public GeneralGameDetailsUpdatedEventDto()
    {
    }

    /// <summary>
    /// Sets the inherited FixtureId directly and stores gameDetails by reference, which may be
    /// null.
    /// </summary>
    public GeneralGameDetailsUpdatedEventDto(
        string fixtureId,
        GeneralGameInfoDto? gameDetails)
    {
        FixtureId = fixtureId;
        GameDetails = gameDetails;
    }
}
