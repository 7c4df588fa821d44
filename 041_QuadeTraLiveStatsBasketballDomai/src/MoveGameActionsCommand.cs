/*
 * Moves a set of game actions, given as an id array, to a target action id. It carries no
 * data-contract attributes, and the array reference is stored as given without checks.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public sealed class MoveGameActionsCommand : AltavelCommand
{
    public int[] GameActionIds { get; set; }

    public int TargetActionId { get; set; }

    public MoveGameActionsCommand()
    {
    }

    public MoveGameActionsCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        int[] gameActionIds,
        int targetActionId) : base(commandId, correlationId, fixtureId)
    {
        GameActionIds = gameActionIds;
        TargetActionId = targetActionId;
    }
}
