/*
 * Gives a single meaning to registering a component as an aggregator: it is exposed as its own
 * type and under every implemented interface, with one instance per lifetime scope. The three
 * overloads cover the kinds of registration builder Autofac returns, so the same call works
 * whichever way the component is registered.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Features.Scanning;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public static class RegistrationExtensions
    {
        /// <summary>
        /// Overload for assembly-scanning registrations, the builder RegisterAssemblyTypes returns.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Overload for single-type registrations, the builder RegisterType&lt;T&gt; returns, as
        /// used by the feed, play-by-play and remote store modules.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Overload for dynamic reflection registrations, such as the builder RegisterGeneric
        /// returns.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(
            this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }
    }
}
