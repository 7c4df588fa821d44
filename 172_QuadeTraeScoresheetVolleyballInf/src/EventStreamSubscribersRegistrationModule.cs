/*
 * Registers two event stream subscribers on the same service bus, one for the "LiveStream" stream
 * and one for "UI", each as a named singleton. It then registers an explicit subscriber collection
 * that puts them in a fixed order.
 */
using Autofac;
using QuadeTra.LiveStats.Aggregation.V2;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class EventStreamSubscribersRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Each subscriber is also exposed through AsImplementedInterfaces, so resolving plain
            // IEventStreamSubscriber returns the one registered last, the "UI" subscriber.
            builder
                .Register(
                    context => new EventStreamSubscriber(
                        context.Resolve<QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus>(), "LiveStream"))
                .Named<IEventStreamSubscriber>("LiveStream")
                .AsImplementedInterfaces()
                .SingleInstance();
            
            builder
                .Register(
                    context => new EventStreamSubscriber(
                        context.Resolve<QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus>(), "UI"))
                .Named<IEventStreamSubscriber>("UI")
                .AsImplementedInterfaces()
                .SingleInstance();
            
            // This explicit registration replaces Autofac's automatic collection. It builds a new
            // array on each resolve, holding the two singleton subscribers with "UI" first and
            // "LiveStream" second.
            builder.Register<IEnumerable<IEventStreamSubscriber>>(context => new[]
            {
                context.ResolveNamed<IEventStreamSubscriber>("UI"),
                context.ResolveNamed<IEventStreamSubscriber>("LiveStream")
            });
            
            base.Load(builder);
        }
    }
}
