/*
 * Abstract base for commands that target one existing game action by its integer id. The id is
 * required on the wire, and subclasses pass it up through the protected constructor.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public abstract class GameActionCommand : AltavelCommand
{
    [DataMember(Name = "gameActionId", IsRequired = true)]
    public int GameActionId { get; set; }

    protected GameActionCommand()
    {
    }

    protected GameActionCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        int gameActionId) : base(commandId, correlationId, fixtureId)
    {
        GameActionId = gameActionId;
    }
}
