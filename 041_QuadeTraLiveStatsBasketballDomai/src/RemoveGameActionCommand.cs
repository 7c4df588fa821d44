/*
 * Removes one game action by id. All state comes from GameActionCommand, and the constructor only
 * forwards its four arguments.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class RemoveGameActionCommand : GameActionCommand
{
    public RemoveGameActionCommand()
    {
    }

    public RemoveGameActionCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        int gameActionId) : base(commandId, correlationId, fixtureId, gameActionId)
    {
    }
}
