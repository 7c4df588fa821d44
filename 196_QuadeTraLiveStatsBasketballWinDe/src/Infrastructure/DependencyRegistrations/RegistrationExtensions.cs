using Autofac;
using Autofac.Builder;
using Autofac.Features.Scanning;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// One overload exists for each builder shape: assembly scanning, RegisterType and
    /// RegisterGeneric.
    /// </summary>
    public static class RegistrationExtensions
    {
        /// <summary>
        /// InstancePerLifetimeScope means the type and all its interfaces resolve to the same
        /// object within a scope, so every consumer in that scope shares one aggregator's state.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }

        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> AsAggregator<TLimit>(this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }

        public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }
    }
}
