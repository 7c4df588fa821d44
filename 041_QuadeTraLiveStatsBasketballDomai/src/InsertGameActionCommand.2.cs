/*
 * Base for commands that insert a new game action into the existing sequence, stating where it
 * goes relative to another action and at what time. The class is concrete, so it can also be
 * instantiated directly.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class InsertGameActionCommand : FibaCommand
{
    public InsertGameActionCommand()
    {
    }

    public InsertGameActionCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position, InsertTime insertTime) :
        base(commandId, correlationId, fixtureId)
    {
        Position = position;
        InsertTime = insertTime;
    }

    /// <summary>
    /// Both position and insertTime are required in the payload, so an insert without either one
    /// fails to deserialize.
    /// </summary>
    [DataMember(IsRequired = true, Name = "position")]
    public GameActionRelativePosition Position { get; set; }

    [DataMember(IsRequired = true, Name = "insertTime")]
    public InsertTime InsertTime { get; set; }
}
