using Autofac;
using Autofac.Builder;
using Autofac.Features.Scanning;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Overloads cover scanning, single-type and dynamic reflection registrations, so every
    /// aggregator gets the same lifetime.
    /// </summary>
    internal static class RegistrationExtensions
    {
        /// <summary>
        /// One shared instance per scope, so within a stream scope the concrete type and each of
        /// its interfaces resolve to the same object. Resolved from the root, it is one root-wide
        /// instance.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration)
        {
            //register for both types, aggregator is used as instance (facade), implemented interfaces used for DI for per-hub
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }

        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
        {
            //register for both types, aggregator is used as instance (facade), implemented interfaces used for DI for per-hub
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }

        public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration)
        {
            //register for both types, aggregator is used as instance (facade), implemented interfaces used for DI for per-hub
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }
    }
}
