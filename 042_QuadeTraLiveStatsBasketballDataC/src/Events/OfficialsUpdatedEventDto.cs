/*
 * Event carrying the full official list of a fixture; it is marked obsolete.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public class OfficialsUpdatedEventDto : EventDto
{
    [DataMember(Name = "officials")]
    public OfficialInfoDto[]? Officials { get; set; }

    public OfficialsUpdatedEventDto()
    {
    }

    /// <summary>
    /// Sets the inherited FixtureId directly and stores the officials array by reference; a null
    /// argument stays null.
    /// </summary>
    public OfficialsUpdatedEventDto(string fixtureId, OfficialInfoDto[]? officials)
    {
        FixtureId = fixtureId;
        Officials = officials;
    }
}
