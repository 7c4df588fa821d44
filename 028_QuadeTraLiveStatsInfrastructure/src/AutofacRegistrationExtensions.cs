using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Features.Scanning;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Infrastructure
{
    /// <summary>
    /// Per-scope registration helpers plus parameter overrides that pull a dependency from an event
    /// stream scope instead of the caller's scope.
    /// </summary>
    public static class AutofacRegistrationExtensions
    {
        /// <summary>
        /// Registers the type both as itself and as every interface it implements, one instance per
        /// lifetime scope.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> AsSelfAndInterfacesPerScope<TLimit>(this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Same rule for the reflection activator registration style.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> AsSelfAndInterfacesPerScope<TLimit>(this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Same rule for a single concrete type registration.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> AsSelfAndInterfacesPerScope<TLimit>(this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Use <see cref="HubScopedActivator{THub}"/> to resolve <typeparamref name="TParameter"/> in the scope for <typeparamref name="THub"/> and
        /// give it back as a <see cref="ResolvedParameter"/> when the component asks for the type <typeparamref name="TParameter"/>.
        /// Only works in a Hub context.
        /// <example>
        /// Signature 
        /// registration.WithScopedParameter&lt;TLimit, IGenericType, ConcreteHub&gt;();
        /// 
        /// Work in this scenario:
        /// public BuildActiveCourtFacade(IBuildActiveCourt&lt;IAdditionResult&gt; buildActiveCourt)
        /// </example>
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> WithScopedParameter<TLimit, TParameter, THub>(this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration) where THub : Hub
        {
            // The predicate matches on exact parameter type, so a constructor asking for a base
            // type or interface of TParameter is not served by this override.
            return registration.WithParameter(new ResolvedParameter(
                            (info, context) => info.ParameterType == typeof(TParameter),
                            (info, context) => context.ScopedResolve<TParameter, THub>()));
        }

        /// <summary>
        /// Reflection-style overload with the same exact-type matching and hub scope lookup.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> WithScopedParameter<TLimit, TParameter, THub>(this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration) where THub : Hub
        {
            return registration.WithParameter(new ResolvedParameter(
                            (info, context) => info.ParameterType == typeof(TParameter),
                            (info, context) => context.ScopedResolve<TParameter, THub>()));
        }

        /// <summary>
        /// Single-registration overload with the same exact-type matching and hub scope lookup.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> WithScopedParameter<TLimit, TParameter, THub>(this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration) where THub : Hub
        {
            return registration.WithParameter(new ResolvedParameter(
                            (info, context) => info.ParameterType == typeof(TParameter),
                            (info, context) => context.ScopedResolve<TParameter, THub>()));
        }

        /// <summary>
        /// Use <see cref="ScopedActivator"/> to resolve <typeparamref name="TParameter"/> in the scope of the event stream named <paramref name="streamSubscriberName"/>
        /// and give it back as a <see cref="ResolvedParameter"/> when the component asks for the type <typeparamref name="TParameter"/>.
        /// Not for Hub context but for other use generic.
        /// <example>
        /// Signature 
        /// registration.WithScopedParameter&lt;TLimit, IGenericType&gt;(streamSubscriberName);
        /// 
        /// Work in this scenario:
        /// public BuildActiveCourtFacade(IBuildActiveCourt&lt;IAdditionResult&gt; buildActiveCourt)
        /// </example>
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> WithScopedParameter<TLimit, TParameter>(this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration, string streamSubscriberName)
        {
            // The stream name is captured at registration time, so every resolution of this
            // component reads from that same stream scope.
            return registration.WithParameter(new ResolvedParameter(
                            (info, context) => info.ParameterType == typeof(TParameter),
                            (info, context) => context.ScopedResolve<TParameter>(streamSubscriberName)));
        }

        public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> WithScopedParameter<TLimit, TParameter>(this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration, string streamSubscriberName)
        {
            // Reflection-style overload with the same captured stream name.
            return registration.WithParameter(new ResolvedParameter(
                            (info, context) => info.ParameterType == typeof(TParameter),
                            (info, context) => context.ScopedResolve<TParameter>(streamSubscriberName)));
        }

        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> WithScopedParameter<TLimit, TParameter>(this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration, string streamSubscriberName)
        {
            // Single-registration overload with the same captured stream name.
            return registration.WithParameter(new ResolvedParameter(
                            (info, context) => info.ParameterType == typeof(TParameter),
                            (info, context) => context.ScopedResolve<TParameter>(streamSubscriberName)));
        }
    }
}
