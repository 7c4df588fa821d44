/*
 * Provides two Autofac registration shortcuts. The first registers a type as a singleton under
 * itself and all its interfaces. The second exposes a command handler under the closed
 * CommandHandlerBase<T> it derives from, which it finds by walking the base-class chain.
 */
using Autofac;
using Autofac.Builder;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    public static class RegistrationExtensions
    {
        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> AsAggregator<TLimit>(
          this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces().SingleInstance();
        }

        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> AsCommandHandler<TLimit>(
           this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
        {
            var baseType = typeof(CommandHandlerBase<>);
            var commandHandlerType = registration.ActivatorData.ImplementationType;

            // Base classes are checked nearest first, and the first constructed
            // CommandHandlerBase<> wins. For example, a handler deriving from
            // CommandHandlerBase<StartGame> is exposed as CommandHandlerBase<StartGame>.
            // Implemented interfaces are not examined.
            var interfaceType = EnumerateBaseTypes(commandHandlerType)
                .FirstOrDefault(t =>
                    t.IsConstructedGenericType && t.GetGenericTypeDefinition() == baseType);

            // A type without such a base class fails while the registration is being made, not
            // later at resolve time.
            if (interfaceType is null)
            {
                throw new InvalidOperationException($"Failed to register type: {commandHandlerType} as command handler.");
            }

            // As replaces the default self service, so the handler can be resolved only as that
            // base type.
            return registration.As(interfaceType);
        }

        private static IEnumerable<Type> EnumerateBaseTypes(Type type)
        {
            // A null type yields an empty sequence. Object's BaseType is null, which ends the
            // walk.
            var baseType = type?.BaseType;
            while (baseType is not null)
            {
                yield return baseType;
                baseType = baseType.BaseType;
            }
        }
    }
}
