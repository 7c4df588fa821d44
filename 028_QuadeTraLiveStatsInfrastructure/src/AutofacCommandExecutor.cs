/*
 * Dispatches each command to its handler through Autofac. RegistrationPart scans assemblies on a
 * ContainerBuilder and registers each concrete handler under the closed CommandHandlerBase<T> it
 * inherits from. Execute then closes CommandHandlerBase<> over the command's runtime type and
 * resolves that service in a fresh lifetime scope. Registration must run before the container
 * given to the constructor is built.
 */
using Autofac;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuadeTra.LiveStats.Infrastructure
{
    public class AutofacCommandExecutor : ICommandExecutor
    {
        private readonly IContainer _container;

        public AutofacCommandExecutor (IContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Lookup uses the exact runtime type. A command object of type X resolves
        /// CommandHandlerBase&lt;X&gt;, so a subclass of a handled command needs its own
        /// registration or Resolve throws.
        /// </summary>
        public void Execute (Command command)
        {
            var commandType = command.GetType();
            var commandHandlerGenericType = typeof(CommandHandlerBase<>).MakeGenericType(commandType);

            using (var scope = _container.BeginLifetimeScope())
            {
                var commandHandler = (ICommandHandler)scope.Resolve(commandHandlerGenericType);
                commandHandler.Execute(command);
            }
        }

        public static RegistrationPart RegisterCommandHandlers (ContainerBuilder builder)
        {
            return new RegistrationPart(builder);
        }

        public class RegistrationPart
        {
            private readonly ContainerBuilder _containerBuilder;

            internal RegistrationPart (ContainerBuilder containerBuilder)
            {
                _containerBuilder = containerBuilder;
            }

            public RegistrationPart From(IEnumerable<Assembly> assemblies)
            {
                foreach (var assembly in assemblies)
                {
                    From(assembly);
                }

                return this;
            }

            public RegistrationPart From(Assembly assembly)
            {
                // GetInterfaces includes interfaces inherited from base classes, so handlers that
                // get ICommandHandler through CommandHandlerBase<T> are found. Found types with no
                // such base are never registered.
                var commandHandlers = assembly.GetTypes()
                                                    .Where(x => !x.IsAbstract && x.GetInterfaces().Any(y => y == typeof(ICommandHandler)))
                                                    .ToArray();

                var commandHandlerType = typeof(CommandHandlerBase<>);

                foreach(var commandHandler in commandHandlers)
                {
                    var currentType = commandHandler;

                    // The assignment starts at the handler's base type and climbs until null. For
                    // H : Mid, Mid : CommandHandlerBase<Cmd>, it checks Mid, then
                    // CommandHandlerBase<Cmd>, registers H as that and stops.
                    while ((currentType = currentType.BaseType) != null)
                    {
                        if (!currentType.IsConstructedGenericType || currentType.GetGenericTypeDefinition() != commandHandlerType)
                            continue;

                        _containerBuilder.RegisterType(commandHandler).As(currentType);
                        break;
                    }
                }

                return this;
            }
        }
    }
}
