/*
 * Registers four event stream subscribers over the shared service bus. Each uses its stream name
 * both as the constructor argument and as its Autofac registration name, and a combined list of
 * all four is registered as well. Each named subscriber is a single instance, so the list and any
 * direct lookup by name get the same objects. ScopedActivator resolves these subscribers by the
 * same names, so the constructor string, the Named key and that lookup must agree.
 */
using System.Collections.Generic;
using Autofac;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Messaging.ServiceBus;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class EventStreamSubscribersRegistrationModule : Module
    {
        private readonly EnvironmentConfig configuration;

        public EventStreamSubscribersRegistrationModule(EnvironmentConfig configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(context =>
            {
                IServiceBus serviceBus = context.Resolve<IServiceBus>();
                return new EventStreamSubscriber(serviceBus, "DwhStream");
            })
                .Named<IEventStreamSubscriber>("DwhStream")
                .SingleInstance();

            builder.Register(context =>
            {
                IServiceBus serviceBus = context.Resolve<IServiceBus>();
                return new EventStreamSubscriber(serviceBus, "TvFeedStream");
            })
                .Named<IEventStreamSubscriber>("TvFeedStream")
                .SingleInstance();

            builder.Register(context =>
            {
                IServiceBus serviceBus = context.Resolve<IServiceBus>();
                return new EventStreamSubscriber(serviceBus, "ReportingStream");
            })
                .Named<IEventStreamSubscriber>("ReportingStream")
                .SingleInstance();

            builder.Register(context =>
            {
                IServiceBus serviceBus = context.Resolve<IServiceBus>();
                return new EventStreamSubscriber(serviceBus, "UiStream");
            })
                .Named<IEventStreamSubscriber>("UiStream")
                .SingleInstance();

            // The list has no SingleInstance, so each resolution builds a new array, though its
            // elements are the shared singletons. Its order puts the UI stream first.
            builder.Register<IEnumerable<IEventStreamSubscriber>>(context => new IEventStreamSubscriber[]
            {
                context.ResolveNamed<IEventStreamSubscriber>("UiStream"),
                context.ResolveNamed<IEventStreamSubscriber>("DwhStream"),
                context.ResolveNamed<IEventStreamSubscriber>("ReportingStream"),
                context.ResolveNamed<IEventStreamSubscriber>("TvFeedStream"),
            });
            base.Load(builder);
        }
    }
}
