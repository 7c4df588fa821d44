/*
 * Autofac registration helpers that register a component under its own type and all its
 * interfaces, or register a command handler under its closed CommandHandlerBase<> type. The
 * aggregator overloads differ by registration kind: scanned or open-generic registrations are
 * shared per lifetime scope, while a single concrete type becomes a singleton. AsCommandHandler
 * walks the implementation type's base chain to find which closed CommandHandlerBase<> it derives
 * from.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Features.Scanning;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.DesktopBase.Extensions;

public static class RegistrationExtensions
{
    /// <summary>
    /// Matches assembly-scanning registrations, so each scanned type gets one instance per lifetime
    /// scope.
    /// </summary>
    public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle>
        AsAggregator<TLimit>(
        this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration) =>
        registration.AsSelf().AsImplementedInterfaces()
            .InstancePerLifetimeScope();

    /// <summary>
    /// Matches a single concrete type registration; that type becomes one instance for the whole
    /// container.
    /// </summary>
    public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle>
        AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration) =>
        registration.AsSelf().AsImplementedInterfaces()
            .SingleInstance();

    /// <summary>
    /// Matches open-generic style reflection registrations, again shared per lifetime scope.
    /// </summary>
    public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle>
        AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration) =>
        registration.AsSelf().AsImplementedInterfaces()
            .InstancePerLifetimeScope();

    public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle>
        AsCommandHandler<TLimit>(
            this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
    {
        var commandHandlerBaseType = typeof(CommandHandlerBase<>);

        var type = registration.ActivatorData.ImplementationType;

        // The nearest matching ancestor wins, so a handler deriving from a class that itself
        // extends CommandHandlerBase<Foo> registers as CommandHandlerBase<Foo>.
        var commandHandlerBase = EnumerateBaseTypes(type)
            .FirstOrDefault(t => t.IsConstructedGenericType
                                 && t.GetGenericTypeDefinition() == commandHandlerBaseType);

        // A type with no such ancestor fails at registration time rather than at resolve time.
        if (commandHandlerBase is null)
        {
            throw new InvalidOperationException(
                $"Failed to register type: {type} as command handler.");
        }

        return registration.As(commandHandlerBase);
    }

    /// <summary>
    /// Yields ancestors from the direct base upward and excludes the type itself; a null type
    /// yields nothing.
    /// </summary>
    private static IEnumerable<Type> EnumerateBaseTypes(Type type)
    {
        var baseType = type?.BaseType;
        while (baseType != null)
        {
            yield return baseType;
            baseType = baseType.BaseType;
        }
    }
}
