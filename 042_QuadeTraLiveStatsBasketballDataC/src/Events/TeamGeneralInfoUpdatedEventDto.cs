/*
 * Event carrying the general details of one team in a fixture; it is marked obsolete.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public class TeamGeneralInfoUpdatedEventDto : EventDto
{
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "teamInfo")]
    public TeamGeneralInfoDto? TeamInfo { get; set; }

    public TeamGeneralInfoUpdatedEventDto()
    {
    }

    /// <summary>
    /// Sets the inherited FixtureId directly; teamId identifies the team the details belong to, and
    /// teamInfo is stored by reference and may be null.
    /// </summary>
    public TeamGeneralInfoUpdatedEventDto(string fixtureId, TeamIdDto teamId, TeamGeneralInfoDto? teamInfo)
    {
        FixtureId = fixtureId;
        TeamId = teamId;
        TeamInfo = teamInfo;
    }
}
