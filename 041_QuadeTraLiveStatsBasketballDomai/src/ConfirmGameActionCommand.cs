/*
 * Sealed command that names one game action to confirm by its integer id, which is required on the
 * wire. It derives directly from AltavelCommand, not from GameActionCommand.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class ConfirmGameActionCommand : AltavelCommand
{
    [DataMember(Name = "gameActionId", IsRequired = true)]
    public int GameActionId { get; set; }

    public ConfirmGameActionCommand()
    {
    }

    public ConfirmGameActionCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        int gameActionId) : base(commandId, correlationId, fixtureId)
    {
        GameActionId = gameActionId;
    }
}
