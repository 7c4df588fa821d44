/*
 * Inserts a fighting foul at a position relative to an existing action and at a given time. It
 * adds no data of its own to InsertGameActionCommand.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;

[DataContract]
public sealed class InsertFightingFoulCommand : InsertGameActionCommand
{
    public InsertFightingFoulCommand()
    {
    }

    public InsertFightingFoulCommand(Guid commandId, Guid correlationId, string fixtureId,
        GameActionRelativePosition position, InsertTime insertTime) : base(commandId, correlationId, fixtureId, position, insertTime)
    {
    }
}
