/*
 * Registers one EventStreamSubscriber on the service bus under the name "EventStream", a
 * one-element sequence of it for consumers of IEnumerable<IEventStreamSubscriber>, and a singleton
 * ScopedActivator tied to the same name.
 */
using Autofac;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Infrastructure.V2;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class EventStreamSubscribersRegistrationModule : Module
    {
        private const string EventStream = "EventStream";

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(context => new EventStreamSubscriber(context.Resolve<Messaging.ServiceBus.IServiceBus>(), EventStream))
                .Named<IEventStreamSubscriber>(EventStream)
                .AsImplementedInterfaces()
                .SingleInstance();
            // Not a single instance: each resolve builds a new array, but every array wraps the
            // same named singleton subscriber.
            builder.Register(context => new[] {context.ResolveNamed<IEventStreamSubscriber>(EventStream)})
                .As<System.Collections.Generic.IEnumerable<IEventStreamSubscriber>>();
            builder.Register(CreateScopedActivator)
                .AsSelf()
                .AsImplementedInterfaces()
                .As<ScopedActivator>()
                .SingleInstance();
            base.Load(builder);
        }

        private static ScopedActivator CreateScopedActivator(IComponentContext context)
        {
            return new ScopedActivator(context.Resolve<ILifetimeScope>(), EventStream);
        }
    }
}
