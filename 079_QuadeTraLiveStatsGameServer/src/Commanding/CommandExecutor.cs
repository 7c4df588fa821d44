/*
 * Runs one game command: the handler factory picks a handler from the command, and the same
 * command is then handed to that handler.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.GameServer.Translators;


namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public sealed class CommandExecutor : ICommandExecutor
    {
        private readonly ICommandHandlerFactory _commandHandlerFactory;

        public CommandExecutor(ICommandHandlerFactory commandHandlerFactory)
        {
            _commandHandlerFactory = commandHandlerFactory;
        }

        public void Execute(Command command)
        {
            // A handler is requested on every call; a factory built on CommandHandlerFactoryBase
            // throws InvalidDataException here for unregistered command types.
            _commandHandlerFactory.Create(command).Execute(command);
        }
    }
}
