/*
 * Registers five event stream subscribers, each built on the shared service bus and given its own
 * stream name, and each kept as one shared instance under that same name. Each is also registered
 * under its interfaces, so only the name tells the five apart. A separate collection registration
 * then gathers them by name in a fixed order, starting with the UI stream.
 */
using System.Collections.Generic;
using Autofac;
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class EventStreamSubscribersRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The stream name passed to the constructor and the registration name are the same
            // string, so a named resolve returns the subscriber built for that stream.
            builder.Register(context => new EventStreamSubscriber(context.Resolve<QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus>(), "DwhStream")).AsImplementedInterfaces().Named<IEventStreamSubscriber>("DwhStream").SingleInstance();
            builder.Register(context => new EventStreamSubscriber(context.Resolve<QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus>(), "TvFeedStream")).AsImplementedInterfaces().Named<IEventStreamSubscriber>("TvFeedStream").SingleInstance();
            builder.Register(context => new EventStreamSubscriber(context.Resolve<QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus>(), "ReportingStream")).AsImplementedInterfaces().Named<IEventStreamSubscriber>("ReportingStream").SingleInstance();
            builder.Register(context => new EventStreamSubscriber(context.Resolve<QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus>(), "UiStream")).AsImplementedInterfaces().Named<IEventStreamSubscriber>("UiStream").SingleInstance();
            builder.Register(context => new EventStreamSubscriber(context.Resolve<QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus>(), "RemoteDataStoreStream")).AsImplementedInterfaces().Named<IEventStreamSubscriber>("RemoteDataStoreStream").SingleInstance();
            // This collection is not marked SingleInstance, so each resolve builds a new array,
            // but its five elements are the same shared subscribers; the order here is the order
            // consumers see.
            builder.Register<IEnumerable<IEventStreamSubscriber>>(context => new[]
            {
                context.ResolveNamed<IEventStreamSubscriber>("UiStream"), 
                context.ResolveNamed<IEventStreamSubscriber>("DwhStream"),
                context.ResolveNamed<IEventStreamSubscriber>("ReportingStream"),
                context.ResolveNamed<IEventStreamSubscriber>("TvFeedStream"),
                context.ResolveNamed<IEventStreamSubscriber>("RemoteDataStoreStream")
            });

            base.Load(builder);
        }
    }
}
