/*
 * Receives fixture event envelopes from a service bus and passes each event, in envelope order, to
 * handlers registered on one shared dispatcher. It can also rebuild a fixture's state by
 * requesting the fixture's full event history. A dispatch failure or a force-rebootstrap message
 * triggers Bootstrap, which raises BootstrappingStarted, then fetches all events through a request
 * and response over the bus. It then raises Bootstrapping with those events and retries while a
 * handler sets ShouldRebootstrap, and finally raises BootstrappingFinished and
 * BootstrappingComplete. Subscription changes and whole bootstraps run one at a time under a
 * single lock, and the current subscription ids are kept so repeated starts are skipped and Stop
 * can remove both subscriptions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Subscribes to bus events and provides notification when events are received. Also performs
    /// re-bootstrapping on start request.
    ///
    /// Subscribes on a per fixture basis by default, or on all fixtures.
    /// </summary>
    public sealed class EventStreamSubscriber : IEventStreamSubscriber, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<EventStreamSubscriber>();
        private readonly IServiceBus _serviceBus;
        private readonly TimeSpan _bootstrapTimeout;
        /// <summary>
        /// Single dispatcher shared by every handler registered through
        /// SubscribeToIndividualEvents; DispatchEvents sends each received event through it.
        /// </summary>
        private readonly Dispatcher _dispatcher = new();
        /// <summary>
        /// Makes Start, Stop and Bootstrap run one at a time and guards both subscription ids; a
        /// bootstrap holds it while waiting for its response.
        /// </summary>
        private readonly object _syncLock = new();
        /// <summary>
        /// Id of the current event subscription, or null when there is none; Subscribe compares
        /// against it to skip resubscribing with the same id.
        /// </summary>
        private string _subscriptionId;
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(EventStreamSubscriber), "-");
        /// <summary>
        /// Id of the force-rebootstrap subscription; null until Subscribe first runs and null again
        /// after Stop.
        /// </summary>
        private string _forceSubscriptionId;

        /// <summary>
        /// This is raised before synchronization event processing routing starts
        /// </summary>
        public event BootstrappingStatusEventHandler BootstrappingStarted;

        /// <summary>
        /// This is raised after synchronize event all events have been processed
        /// </summary>
        public event BootstrappingStatusEventHandler BootstrappingFinished;

        /// <summary>
        /// Raised once per bootstrap attempt with the fetched events; a handler that sets
        /// ShouldRebootstrap makes the attempt repeat, up to five attempts in all.
        /// </summary>
        public event BootstrappingEventHandler Bootstrapping;

        /// <summary>
        /// This is raised when the bootstrapping has finished even if an exception occurs.
        /// </summary>
        public event BootstrappingCompleteEventHandler BootstrappingComplete;

        public string Name { get; }

        /// <summary>
        /// Constructor using default re-bootstrap timeout of 10 seconds.
        /// </summary>
        public EventStreamSubscriber(IServiceBus serviceBus, string name) :
            this(serviceBus, name, TimeSpan.FromSeconds(10))
        {
        }

        /// <summary>
        /// Constructor taking an optional re-bootstrap timeout.
        /// </summary>
        public EventStreamSubscriber(IServiceBus serviceBus, string name, TimeSpan bootstrapTimeout)
        {
            Guard.ArgumentNotNull(serviceBus, nameof(serviceBus));
            Guard.ArgumentNotEmpty(name, nameof(name));

            _serviceBus = serviceBus;
            _bootstrapTimeout = bootstrapTimeout;
            Name = name;
        }

        /// <summary>
        /// Start this instance listening for all events (any fixtureId).
        /// </summary>
        public void Start()
        {
            // A null fixtureId adds no routing property, and the subscription id is just Name.
            Subscribe(null);
        }

        /// <summary>
        /// Start this instance listening for events for the specified fixtureId.
        /// </summary>
        public void Start(string fixtureId)
        {
            Guard.ArgumentNotEmpty(fixtureId, nameof(fixtureId));

            Subscribe(fixtureId);
        }

        /// <summary>
        /// Stop this instance from listening for events.
        /// </summary>
        public void Stop()
        {
            lock (_syncLock)
            {
                Unsubscribe();
                UnsubscribeForceRebootstrap();
            }
        }

        private void Subscribe(string fixtureId)
        {
            lock (_syncLock)
            {
                // The force-rebootstrap subscription is set up on every start, whether for one
                // fixture or for all, and is skipped if it already exists.
                SubscribeForceRebootstrap();

                // For example, Name "Stats" with fixture "F1" gives "Stats:[FixtureId:F1]"; with
                // no fixture the id is "Stats".
                var subscriptionId = fixtureId != null ? $"{Name}:[FixtureId:{fixtureId}]" : Name;

                // Starting again with the same target does nothing, so repeated Start calls do not
                // subscribe twice.
                if (subscriptionId == _subscriptionId)
                {
                    return;
                }

                // Only one event subscription is kept: switching fixtures, or switching from one
                // fixture to all, removes the previous subscription first.
                Unsubscribe();

                var subscriber = Sub.Create<EventEnvelope>(DispatchEvents);

                if (fixtureId != null)
                {
                    // Uses the fixture id as the routing value for the envelope's FixtureId
                    // property.
                    subscriber = subscriber.WithRoutingProperty(dto => dto.FixtureId, fixtureId);
                }

                ServiceBusSubscriptionOptions busOptions = GetServiceBusSubscriptionOptions();

                _serviceBus.Subscribe(subscriptionId, subscriber, busOptions);

                // Stored only after the bus call returns, so a throwing Subscribe leaves no id and
                // the next Start tries again.
                _subscriptionId = subscriptionId;
            }
        }

        private void HandleForceRebootstrap(ForceRebootstrapRequest args)
        {
            _logger.Info("ForceRebootstrapRequest received for fixtureId: '{0}'", args.FixtureId);

            // Runs the full bootstrap on the thread that delivered the request, and waits for the
            // lock if another bootstrap or a subscription change is in progress.
            Bootstrap(args.FixtureId);
        }

        private void Unsubscribe()
        {
            if (_subscriptionId == null)
            {
                return;
            }

            try
            {
                _serviceBus.Unsubscribe(_subscriptionId);
            }
            finally
            {
                // Cleared even when the bus throws, so a later Start subscribes again instead of
                // treating the old id as current.
                _subscriptionId = null;
            }
        }

        private void UnsubscribeForceRebootstrap()
        {
            if (_forceSubscriptionId == null)
            {
                return;
            }

            try
            {
               _serviceBus.Unsubscribe(_forceSubscriptionId);
            }
            finally
            {
                _forceSubscriptionId = null;
            }
        }

        private void DispatchEvents(EventEnvelope envelope)
        {
            // Holds the sequence number of the event being dispatched for the log message; stays 0
            // if the failure comes before the first event.
            var eventNo = 0;

            try
            {
                foreach (var evt in envelope.Events)
                {
                    eventNo = evt.SequenceNo;
                    _dispatcher.Send(this, evt);
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Exception occurred when dispatching domain event no. {0} for fixture '{1}'", eventNo, envelope.FixtureId);

                // The bootstrap runs on a separate task, so this callback returns at once instead
                // of blocking on the lock and on response waits of up to the timeout per attempt.
                // Events in the envelope after the failing one are not dispatched.
                Task.Factory.StartNew(() => { Bootstrap(envelope.FixtureId); });
            }
        }

        /// <summary>
        /// Register a handler with the Dispatcher
        /// </summary>
        public void SubscribeToIndividualEvents(Action<Event> handler)
        {
            _dispatcher.Register(this, handler);
        }

        private Event[] GetAllEvents(string fixtureId, Guid correlationId)
        {
            // Signalled by the response handler once the matching response has been stored.
            var waitHandle = new ManualResetEvent(false);

            RebootstrapRequest request = new()
            {
                FixtureId = fixtureId,
                RequestId = Guid.NewGuid(),
                CorrelationId = correlationId
            };

            // The RequestId makes the response queue unique to this request, e.g.
            // "BootstrapResponse-Stats:FixtureId[F1]:[RequestId:<guid>]".
            var responseSubscriptionId = $"BootstrapResponse-{Name}:FixtureId[{fixtureId}]:[RequestId:{request.RequestId}]";

            RebootstrapResponse response = null;

            TimeSpan messageExpiry = 30.Seconds();
            TimeSpan queueExpiry = 1.Minutes();
            var serviceBusSubscriptionOptions = ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                .WithMessageExpiry(messageExpiry)
                .WithQueueExpiry(queueExpiry)
                .WithDeleteQueueOnUnsubscribe(true);

            // The response is stored before Set, so once WaitOne returns true it is visible to
            // this thread.
            var subscriber = Sub.Create<RebootstrapResponse>((dto, context) =>
            {
                response = dto;
                waitHandle.Set();
            }).WithRoutingProperty(x => x.RequestId, request.RequestId);

            // Subscribing before the request is published ensures that a quick response already
            // has a queue to arrive on.
            _serviceBus.Subscribe(responseSubscriptionId, subscriber, serviceBusSubscriptionOptions);

            try
            {
                _serviceBus.Publish(request, x => x.CorrelationId = correlationId);

                // A timeout throws; the retrying Bootstrap catches it and reports the attempt as
                // failed rather than trying again.
                if (!waitHandle.WaitOne(_bootstrapTimeout))
                {
                    throw new TimeoutException($"Rebootstrap Response was not received from remote nodes for fixture '{fixtureId}'.");
                }

                _logger.Debug("Rebootstrap response received for fixture [{0}], request id [{1}].", fixtureId, request.RequestId);
            }
            finally
            {
                // The per-request response subscription is always removed, whether the response
                // came, the wait timed out or publishing threw.
                _serviceBus.Unsubscribe(responseSubscriptionId);
            }

            return response.Events;
        }

        public void Bootstrap(string fixtureId)
        {
            // The lock is held for the whole bootstrap, including all retries and event handlers,
            // so bootstraps of any fixtures run one after another.
            lock (_syncLock)
            {
                var metricContext = MetricContextBuilder.New()
                    .Add("FixtureId", fixtureId)
                    .Add("Stream", Name)
                    .Build();

                using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), metricContext))
                {
                    var correlationId = Guid.NewGuid();
                    // Starts at attempt 1 with at most 5 attempts; every attempt reuses the same
                    // correlation id.
                    var bootstrapSuccessful = Bootstrap(fixtureId, correlationId, 1, 5);
                    var finishedSuccessful = false;
                    try
                    {
                        // BootstrappingFinished is raised even when the bootstrap failed; an
                        // exception from its handlers is logged and only marks the overall result
                        // as unsuccessful.
                        BootstrappingFinished?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));
                        finishedSuccessful = true;
                    }
                    catch (Exception error)
                    {
                        _logger.Error(error, $"EventHandler for {nameof(BootstrappingFinished)} threw an error. FixtureId: {fixtureId}.");
                    }
                    // BootstrappingComplete reports success only if the bootstrap succeeded and no
                    // BootstrappingFinished handler threw.
                    RaiseBootstrappingCompleteSafe(fixtureId, correlationId, bootstrapSuccessful && finishedSuccessful);
                }
            }
        }

        private bool Bootstrap(string fixtureId, Guid correlationId, int iteration, int maxRetries)
        {
            // Reached as attempt 6 when attempt 5 asked for yet another rebootstrap, and gives up
            // with false.
            if (iteration > maxRetries)
            {
                return false;
            }

            if (iteration == maxRetries)
            {
                _logger.Warn("Rebootstrapping '{0}' for the last time!", fixtureId);
            }
            else
            {
                _logger.Info("Rebootstrap '{0}' started...", fixtureId);
            }

            try
            {
                Instrument.IncrementCounter("EventStreamSubscriber-Bootstrapping");
                BootstrappingStarted?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));

                // Blocks until the response arrives or _bootstrapTimeout elapses.
                var allEvents = GetAllEvents(fixtureId, correlationId);
                var eventArgs = new BootstrappingEventArgs(fixtureId, correlationId, allEvents);
                Bootstrapping?.Invoke(eventArgs);

                if (eventArgs.ShouldRebootstrap)
                {
                    // Retries the whole attempt: BootstrappingStarted is raised again and a fresh
                    // event list is fetched.
                    return Bootstrap(fixtureId, correlationId, iteration + 1, maxRetries);
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.Warn(ex,
                    "Exception occurred when dispatching messages for fixture with ID '{0}'",
                    fixtureId);
                // Any exception, including a timeout or a throwing handler, ends the bootstrap
                // with false and no further attempts.
                return false;
            }
        }

        private void RaiseBootstrappingCompleteSafe(string fixtureId, Guid correlationId, bool bootstrapSuccessful)
        {
            // Copied to a local so that a handler removed concurrently cannot leave the delegate
            // null between the check and the call.
            var bootstrappingComplete = BootstrappingComplete;
            if (bootstrappingComplete == null)
            {
                return;
            }

            var eventArgs = new BootstrappingCompleteEventArgs(fixtureId, correlationId, bootstrapSuccessful);
            // Each handler is invoked separately, so one that throws neither stops the rest from
            // running nor reaches the caller.
            var subscribers = bootstrappingComplete.GetInvocationList();
            foreach (var subscriber in subscribers)
            {
                try
                {
                    ((BootstrappingCompleteEventHandler)subscriber).Invoke(eventArgs);
                }
                catch (Exception error)
                {
                    _logger.Error(error,
                        $"EventHandler for {nameof(BootstrappingComplete)} threw an error. FixtureId: {fixtureId}. " +
                        $"This would have bubbled up to the RabbitMQ connection thread so it has been caught and swallowed.");
                }
            }
        }

        private void SubscribeForceRebootstrap()
        {
            var subscriptionId = $"ForceRebootstrap {Name}";
            // Already subscribed under this id, so there is nothing to do.
            if (subscriptionId == _forceSubscriptionId)
            {
                return;
            }

            UnsubscribeForceRebootstrap();

            ServiceBusSubscriptionOptions busOptions = GetServiceBusSubscriptionOptions();

            _serviceBus.Subscribe(subscriptionId, Sub.Create<ForceRebootstrapRequest>(HandleForceRebootstrap), busOptions);

            _forceSubscriptionId = subscriptionId;
        }

        /// <summary>
        /// Options shared by both long-lived subscriptions: a 30 second message expiry, a one
        /// minute queue expiry, and a queue that may be recreated at start and is deleted on
        /// unsubscribe.
        /// </summary>
        private static ServiceBusSubscriptionOptions GetServiceBusSubscriptionOptions()
        {
            TimeSpan messageExpiry = 30.Seconds();
            TimeSpan queueExpiry = 1.Minutes();
            var serviceBusSubscriptionOptions = ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                .WithMessageExpiry(messageExpiry)
                .WithQueueExpiry(queueExpiry)
                .WithDeleteQueueOnUnsubscribe(true);
            return serviceBusSubscriptionOptions;
        }

        public void Dispose()
        {
            // Disposing only stops the subscriptions, so the instance can be started again
            // afterwards.
            Stop();
        }
    }
}
