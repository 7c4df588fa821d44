/*
 * Sets the fighting subtype for one person on a team. The team, person, role and subtype are all
 * marked required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class FightingTypeSetEventDto : GameActionEventDto
{
    public FightingTypeSetEventDto()
    {
    }

    public FightingTypeSetEventDto(
        string fixtureId, int gameActionId, TeamIdDto teamId, long personId, PersonRoleDto role, ActionSubtypeDto fightingType) :
        base(fixtureId, gameActionId)
    {
        TeamId = teamId;
        PersonId = personId;
        Role = role;
        FightingType = fightingType;
    }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    /// <summary>
    /// Unlike the participant events, personId is required here. A serialized payload that lacks it
    /// is rejected instead of falling back to 0.
    /// </summary>
    [DataMember(IsRequired = true, Name = "personId")]
    public long PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "role")]
    public PersonRoleDto Role { get; set; }

    /// <summary>
    /// Reuses the general action-subtype enum instead of a dedicated fighting enum.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fightingType")]
    public ActionSubtypeDto FightingType { get; set; }
}
