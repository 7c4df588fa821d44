/*
 * Abstract base for these basketball commands; its constructor reorders its arguments to Command
 * as fixtureId, commandId, correlationId, plus an empty string.
 */
using QuadeTra.LiveStats.Domain.Commands;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public abstract class AltavelCommand : Command
{
    protected AltavelCommand()
    {
    }

    protected AltavelCommand(Guid commandId,
        Guid correlationId,
        string fixtureId) : base(fixtureId, commandId, correlationId, string.Empty)
    {
    }
}
