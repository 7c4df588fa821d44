/*
 * Replaces the member list of one team in a fixture with an array of V2 member records.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

[DataContract]
public class TeamMembersUpdatedEventDtoV2 : EventDto
{
    public TeamMembersUpdatedEventDtoV2()
    {
    }

    public TeamMembersUpdatedEventDtoV2(
        string fixtureId, TeamIdDto teamId, TeamMemberInfoDtoV2[] members)
    {
        // FixtureId is inherited from EventDto, so it is set here because no game-action base
        // constructor does it.
        FixtureId = fixtureId;
        TeamId = teamId;
        // The caller's array is stored by reference, not copied, and a null array stays null.
        Members = members;
    }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "members")]
    public TeamMemberInfoDtoV2[] Members { get; set; }
}
