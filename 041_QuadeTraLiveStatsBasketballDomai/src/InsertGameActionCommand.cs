/*
 * Abstract base for commands that add a new game action. Position places it relative to an
 * existing action, and InsertTime stamps it with a period and clock; both are required on the
 * wire.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public abstract class InsertGameActionCommand : AltavelCommand
{
    [DataMember(Name = "position", IsRequired = true)]
    public GameActionRelativePosition Position { get; set; }

    [DataMember(Name = "insertTime", IsRequired = true)]
    public InsertTime InsertTime { get; set; }

    protected InsertGameActionCommand()
    {
    }

    protected InsertGameActionCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        GameActionRelativePosition position,
        InsertTime insertTime) : base(commandId, correlationId, fixtureId)
    {
        Position = position;
        InsertTime = insertTime;
    }
}
