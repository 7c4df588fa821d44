/*
 * Abstract base for commands aimed at an existing game action, which they address by the required
 * GameActionId.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public abstract class GameActionCommand : FibaCommand
{
    /// <summary>
    /// Public while the other constructors are protected, but because the class is abstract only
    /// derived types can call it.
    /// </summary>
    public GameActionCommand()
    {
    }

    protected GameActionCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId) : base(commandId, correlationId, fixtureId)
    {
        GameActionId = gameActionId;
    }

    /// <summary>
    /// Also sets the inherited Period, which is nullable; the other constructors leave it at its
    /// default.
    /// </summary>
    protected GameActionCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, short? period) : base(commandId, correlationId, fixtureId)
    {
        GameActionId = gameActionId;
        Period = period;
    }

    [DataMember(IsRequired = true, Name = "gameActionId")]
    public int GameActionId { get; set; }
}
