using System.Collections.Generic;
using Autofac;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Messaging.ServiceBus;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// One shared event stream subscriber per stream (data warehouse, TV feed, reporting, UI, remote data store),
    /// each named after its stream; the subscriber list puts the UI stream first.
    /// </summary>
    public class EventStreamSubscribersRegistrationModule : Module
    {
        private static readonly string[] Streams = { "UiStream", "DwhStream", "ReportingStream", "TvFeedStream", "RemoteDataStoreStream" };

        protected override void Load(ContainerBuilder builder)
        {
            foreach (var stream in Streams)
            {
                builder.Register(context => new EventStreamSubscriber(context.Resolve<IServiceBus>(), stream))
                    .AsImplementedInterfaces().Named<IEventStreamSubscriber>(stream).SingleInstance();
            }

            builder.Register<IEnumerable<IEventStreamSubscriber>>(context =>
                System.Array.ConvertAll(Streams, stream => context.ResolveNamed<IEventStreamSubscriber>(stream)));

            base.Load(builder);
        }
    }
}
