/*
 * Counterpart to PutActionOnHoldCommand, with the same empty shape over UpdateGameActionCommand.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class ResumeActionOnHoldCommand : UpdateGameActionCommand
{
    public ResumeActionOnHoldCommand()
    {
    }
}
