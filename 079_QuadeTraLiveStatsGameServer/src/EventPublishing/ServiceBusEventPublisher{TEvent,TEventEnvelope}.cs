/*
 * Publishes one fixture's events to the service bus, timing each call under a metric tagged with
 * the fixture id. Each call builds a new envelope, and the wrapper fills it and chooses the
 * correlation id. The envelope is sent only if it ends up holding events.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Messaging.ServiceBus;

namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public sealed partial class ServiceBusEventPublisher<TEvent, TEventEnvelope> : IEventPublisher
        where TEventEnvelope : IEventEnvelope<TEvent>, new()
    {
        /// <summary>
        /// Static, so each closed generic form of the publisher has its own generator.
        /// </summary>
        private static readonly MetricNameGenerator MetricNameGenerator =
            MetricNameGenerator.Create<ServiceBusEventPublisher<TEvent, TEventEnvelope>>();

        private readonly IEventEnvelopeWrapper<TEvent> eventEnvelopeWrapper;
        private readonly IServiceBusPublisher serviceBusPublisher;

        public ServiceBusEventPublisher(IServiceBusPublisher serviceBusPublisher,
            IEventEnvelopeWrapper<TEvent> eventEnvelopeWrapper)
        {
            Guard.ArgumentNotNull(serviceBusPublisher, nameof(serviceBusPublisher));
            Guard.ArgumentNotNull(eventEnvelopeWrapper, nameof(eventEnvelopeWrapper));
            
            this.serviceBusPublisher = serviceBusPublisher;
            this.eventEnvelopeWrapper = eventEnvelopeWrapper;
        }

        /// <summary>
        /// Wraps the events into a fresh envelope and publishes it under the events' correlation
        /// id; an empty batch is not sent.
        /// </summary>
        public void Publish(string fixtureId, Event[] events)
        {
            var metricContext = MetricContextBuilder.New()
                .Add("FixtureId", fixtureId)
                .Build();

            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(), metricContext))
            {
                // The new() constraint allows a fresh envelope per call, so no envelope state
                // carries over between publishes.
                var envelope = new TEventEnvelope { FixtureId = fixtureId };
                var correlationId = eventEnvelopeWrapper.WrapEventsToEnvelope(envelope, events);

                // Reads Events after wrapping, so the wrapper must leave a non-null array; both
                // wrappers shown always assign one.
                if (envelope.Events.Length > 0)
                {
                    // The correlation id returned by the wrapper is set on the outgoing message
                    // context through this callback.
                    serviceBusPublisher.Publish(envelope, context => context.CorrelationId = correlationId);
                }
            }
        }
    }
}
