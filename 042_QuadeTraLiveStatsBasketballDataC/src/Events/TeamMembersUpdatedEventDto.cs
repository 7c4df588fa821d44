/*
 * Event carrying the member list of one team in a fixture; it is marked obsolete.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public class TeamMembersUpdatedEventDto : EventDto
{
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "members")]
    public TeamMemberInfoDto[]? Members { get; set; }

    public TeamMembersUpdatedEventDto()
    {
    }

    /// <summary>
    /// Sets the inherited FixtureId directly; the members array is stored by reference, so null
    /// stays null and later edits to the caller's array show through.
    /// </summary>
    public TeamMembersUpdatedEventDto(string fixtureId, TeamIdDto teamId, TeamMemberInfoDto[]? members)
    {
        FixtureId = fixtureId;
        TeamId = teamId;
        Members = members;
    }
}
