/*
 * Adds a person to a fighting foul and sends the team, person, role and foul id as a game-action
 * event.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class FightParticipantAddedEventDto : GameActionEventDto
{
    public FightParticipantAddedEventDto()
    {
    }

    public FightParticipantAddedEventDto(
        string fixtureId, int gameActionId, TeamIdDto teamId, long personId, PersonRoleDto role, int foulId) : base(
        fixtureId, gameActionId)
    {
        TeamId = teamId;
        PersonId = personId;
        Role = role;
        FoulId = foulId;
    }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    /// <summary>
    /// This is the only member not marked required. A payload without personId still deserializes,
    /// and PersonId keeps its default of 0.
    /// </summary>
    [DataMember(IsRequired = false, Name = "personId")]
    public long PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "role")]
    public PersonRoleDto Role { get; set; }
        
    /// <summary>
    /// Ties the participant to the foul it joins. The removal event has no such field.
    /// </summary>
    [DataMember(IsRequired = true, Name = "foulId")]
    public int FoulId { get; set; }
}
