/*
 * The reverse of the participant-added event. It names the team, person and role leaving a fight,
 * but it names no foul.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class FightParticipantRemovedEventDto : GameActionEventDto
{
    public FightParticipantRemovedEventDto()
    {
    }

    public FightParticipantRemovedEventDto(
        string fixtureId, int gameActionId, TeamIdDto teamId, long personId, PersonRoleDto role) : base(
        fixtureId, gameActionId)
    {
        TeamId = teamId;
        PersonId = personId;
        Role = role;
    }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    /// <summary>
    /// This is optional, like in the added event. If personId is missing, PersonId keeps its
    /// default of 0 instead of failing deserialization.
    /// </summary>
    [DataMember(IsRequired = false, Name = "personId")]
    public long PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "role")]
    public PersonRoleDto Role { get; set; }
}
