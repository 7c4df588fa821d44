/*
 * Sets, for one team on an existing fighting game action, a count of accompanying delegation
 * members. They are counted as a number rather than named by person id as in
 * UpdateFightParticipantCommand.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;

[DataContract]
public sealed class UpdateFightingAccompanyingDelegationMembersCountCommand : GameActionCommand
{
    public UpdateFightingAccompanyingDelegationMembersCountCommand(Guid commandId, Guid correlationId,
        string fixtureId, int gameActionId, TeamId teamId, int count) : base(commandId, correlationId, fixtureId,
        gameActionId)
    {
        TeamId = teamId;
        Count = count;
    }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// A plain int with no range check, so zero passes through as a valid count.
    /// </summary>
    [DataMember(IsRequired = true, Name = "count")]
    public int Count { get; set; }
}
