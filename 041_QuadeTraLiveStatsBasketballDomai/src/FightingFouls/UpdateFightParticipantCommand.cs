/*
 * Marks, through IsParticipating, whether one player, team member or official takes part in the
 * fight recorded under the game action id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;

[DataContract]
public sealed class UpdateFightParticipantCommand : GameActionCommand
{
    public UpdateFightParticipantCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId,
        TeamId teamId, long personId, PersonRole role, bool isParticipating) : base(commandId, correlationId,
        fixtureId, gameActionId)
    {
        TeamId = teamId;
        PersonId = personId;
        Role = role;
        IsParticipating = isParticipating;
    }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Unlike teamId and role, personId may be missing from the payload. PersonId is a non-nullable
    /// long, so in that case it reads as 0.
    /// </summary>
    [DataMember(IsRequired = false, Name = "personId")]
    public long PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "role")]
    public PersonRole Role { get; set; }

    /// <summary>
    /// Required: false is sent explicitly, and an absent value is rejected rather than treated as
    /// false.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isParticipating")]
    public bool IsParticipating { get; set; }
}
