using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Domain.CommandHandlers;

/// <summary>
/// Contract for running a command received as its base Command type.
/// </summary>
public interface ICommandHandler
{
    void Execute(Command command);
}
