/*
 * Contract for choosing the handler that executes a given command.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.GameServer.Translators
{
    public interface ICommandHandlerFactory
    {
        ICommandHandler Create(Command command);
    }
}
