/*
 * Maps concrete command types to handler creators. Derived factories register one creator per
 * command type, and Create looks up the command's runtime type to build a new handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.GameServer.Translators
{
    public abstract class CommandHandlerFactoryBase : ICommandHandlerFactory
    {
        public ICommandHandler Create(Command command)
        {
            var type = command.GetType();
            // The lookup uses the exact runtime type, so a subclass of a registered command type
            // finds no entry and throws.
            if (!_commandHandlerCreators.TryGetValue(type, out var commandHandlerCreator))
            {
                throw new InvalidDataException($"Can not create a command handler for {type.FullName}. " +
                                               "Add the type to the command handler factory for sport");
            }

            return commandHandlerCreator(command);
        }

        protected void RegisterCreator<TCommand>(Func<ICommandHandler> creator) where TCommand : Command
        {
            // Dictionary.Add throws if the same type is registered twice. The stored lambda
            // ignores the command and calls creator on every lookup.
            _commandHandlerCreators.Add(typeof(TCommand), command => creator());
        }

        private readonly Dictionary<Type, Func<Command, ICommandHandler>> _commandHandlerCreators = 
            new Dictionary<Type, Func<Command, ICommandHandler>>();
    }
}
