/*
 * Publishes one fixture's events to the service bus in a single envelope. Each call is timed under
 * a metric tagged with the fixture id.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Messaging.ServiceBus;


namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public sealed class ServiceBusEventPublisher : IEventPublisher
    {
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<ServiceBusEventPublisher>("-");
        private readonly IServiceBusPublisher _serviceBusPublisher;

        public ServiceBusEventPublisher(IServiceBusPublisher serviceBusPublisher)
        {
            Guard.ArgumentNotNull(serviceBusPublisher, nameof(serviceBusPublisher));
            _serviceBusPublisher = serviceBusPublisher;
        }

        public void Publish(string fixtureId, Event[] events)
        {
            MetricContext metricContext = MetricContextBuilder.New()
                                                              .Add("FixtureId", fixtureId)
                                                              .Build();
            // Disposing the timing scope ends the measurement, so it covers both building the
            // envelope and sending it.
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(description: "Publish"), metricContext))
            {
                EventEnvelope envelope = new EventEnvelope(fixtureId, events);
                // The check reads the envelope's Events; an empty batch is still timed, but
                // nothing is sent.
                if (envelope.Events.Length > 0)
                {
                    _serviceBusPublisher.Publish(envelope);
                }
            }
        }
    }
}
