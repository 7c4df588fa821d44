/*
 * Assigns a foul to a person with a role. This generalises player-only allocation to any person
 * role.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulAllocatedToPersonEventDto : GameActionEventDto
{
    public FoulAllocatedToPersonEventDto()
    {
    }

    public FoulAllocatedToPersonEventDto(
        string fixtureId, int gameActionId, long? personId, PersonRoleDto? role) : base(fixtureId, gameActionId)
    {
        // The two nullable values are set independently. Nothing requires both to be null or both
        // to be set.
        PersonId = personId;
        Role = role;
    }

    [DataMember(Name = "personId")]
    public long? PersonId { get; set; }

    [DataMember(Name = "role")]
    public PersonRoleDto? Role { get; set; }
}
