/*
 * Subclass of UpdateGameActionCommand that adds no members, only a parameterless constructor.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class PutActionOnHoldCommand : UpdateGameActionCommand
{
    public PutActionOnHoldCommand()
    {
    }
}
