/*
 * Sets the fighting category of one person on an existing fighting game action. The person is
 * identified by team, person id and role together.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;

[DataContract]
public sealed class SetFightingTypeCommand : GameActionCommand
{
    public SetFightingTypeCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, TeamId teamId,
        long personId, PersonRole role, ActionSubtype fightingType) : base(commandId, correlationId, fixtureId,
        gameActionId)
    {
        TeamId = teamId;
        PersonId = personId;
        Role = role;
        FightingType = fightingType;
    }

    /// <summary>
    /// All four values are required here; UpdateFightParticipantCommand, by contrast, lets personId
    /// be absent.
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(IsRequired = true, Name = "personId")]
    public long PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "role")]
    public PersonRole Role { get; set; }

    /// <summary>
    /// Uses the shared ActionSubtype list, whose fighting members are Fighting,
    /// FightingLeavingBenchArea and FightingActiveInvolvement (87 to 89).
    /// </summary>
    [DataMember(IsRequired = true, Name = "fightingType")]
    public ActionSubtype FightingType { get; set; }
}
