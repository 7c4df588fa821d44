using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.DataContracts.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Aggregation.V2
{
    /// <summary>
    /// Subscribes and receives events from remote nodes for the given event stream,
    /// executing bootstrapping at subscription, or re-bootstrapping on demand if
    /// the remote node notifies of receiving an event out of sequence. If bootstrapping
    /// cannot be completed after a certain number of retries, this will be considered a
    /// permanent failure and the <see cref="BootstrappingComplete"/> event will be raised 
    /// with boostrap success or failure contained in its payload.
    /// </summary>
    public sealed class EventStreamSubscriber : IEventStreamSubscriber, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<EventStreamSubscriber>();

        private static readonly MetricNameGenerator _metricNameGenerator =
            MetricNameGenerator.Create(typeof(EventStreamSubscriber), "-");

        private readonly IServiceBus _serviceBus;
        private readonly TimeSpan _bootstrapTimeout;
        private readonly string _name;
        private string _subscriptionId;
        private string _forceSubscriptionId;

        private readonly Dispatcher _dispatcher = new();
        private readonly object _syncLock = new();

        public event BootstrappingStatusEventHandler BootstrappingStarted;
        public event BootstrappingStatusEventHandler BootstrappingFinished;
        public event BootstrappingEventHandler Bootstrapping;
        public event LastEventBootstrapFinishedEventHandler LastEventBootstrapFinished;
        public event BootstrappingCompleteEventHandler BootstrappingComplete;

        public string Name => _name;

        public EventStreamSubscriber(IServiceBus serviceBus, string name)
            : this(serviceBus, name, TimeSpan.FromSeconds(10))
        {
        }

        public EventStreamSubscriber(IServiceBus serviceBus, string name, TimeSpan bootstrapTimeout)
        {
            Guard.ArgumentNotNull(serviceBus, nameof(serviceBus));
            Guard.ArgumentNotEmpty(name, nameof(name));

            _serviceBus = serviceBus;
            _bootstrapTimeout = bootstrapTimeout;

            _name = name;
        }

        /// <summary>
        /// Start listening for events from the remote nodes, for all fixtures, on this event stream.
        /// </summary>
        public void Start()
        {
            Subscribe(null);
        }

        /// <summary>
        /// Start listening for events from the remote nodes, filtering for the given fixture ID only, on this stream.
        /// </summary>
        public void Start(string fixtureId)
        {
            Guard.ArgumentNotEmpty(fixtureId, nameof(fixtureId));

            Subscribe(fixtureId);
        }

        /// <summary>
        /// Stop listening for events from the remote nodes, on this event stream.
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
                // The force-rebootstrap subscription is named per stream, not per fixture, so it
                // is set up even when the event subscription is unchanged.
                SubscribeForceRebootstrap();

                var subscriptionId = fixtureId != null
                    ? $"{_name}:[FixtureId:{fixtureId}]"
                    : _name;

                // Calling Start again with the same filter keeps the existing subscription, so
                // repeated starts don't churn the bus queue.
                if (subscriptionId == _subscriptionId)
                {
                    return;
                }

                // Only one event subscription is held at a time; switching between all fixtures
                // and a single fixture drops the previous one first.
                Unsubscribe();

                var subscription = Sub.Create<EventEnvelope>(DispatchEvents);

                if (fixtureId != null)
                {
                    subscription = subscription.WithRoutingProperty(dto => dto.FixtureId, fixtureId);
                }

                var subscriptionOptions = GetServiceBusSubscriptionOptions();

                _serviceBus.Subscribe(subscriptionId, subscription, subscriptionOptions);
                // This is recorded only after Subscribe returns, so if the bus throws, Stop won't
                // try to unsubscribe a subscription that was never made.
                _subscriptionId = subscriptionId;
            }
        }

        private void HandleForceRebootstrap(ForceRebootstrapRequest args)
        {
            _logger.Info("ForceRebootstrapRequest received for fixtureId: '{0}'", args.FixtureId);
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
                // This is cleared even if Unsubscribe throws, so a later Subscribe won't treat a
                // broken subscription as still current.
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
            // This ends up holding the sequence number of the event that failed, so the warning
            // below can name it.
            var nextSequenceNoToSend = 0;
            try
            {
                foreach (var evt in envelope.Events)
                {
                    nextSequenceNoToSend = evt.SequenceNo;

                    // Dispatch to our own event handlers
                    _dispatcher.Send(this, evt);
                }
            }
            catch (Exception exc)
            {
                _logger.Warn(exc, "Exception occurred when dispatching domain event no. {0} for fixture '{1}'", nextSequenceNoToSend, envelope.FixtureId);
                // An exception can only occur when dispatching this handler (unlikely) or later handlers
                // (which can be a function of a third party plugin, and it is therefore prudent to catch).
                // Note that we do not distinguish performing a normal bootstrap from a rebootstrap here.
                // Only if event envelopes come in which our plugins cannot digest, we will forever loop.
                Task.Factory.StartNew(() => Bootstrap(envelope.FixtureId));
            }
        }

        public void SubscribeToIndividualEvents(Action<Event> handler, int priority)
        {
            _dispatcher.Register(this, handler, priority);
        }

        private ReadOnlySpan<Event> GetAllEvents(string fixtureId, Guid correlationId)
        {
            // The reply handler runs on a bus thread; this signal hands the response back to the
            // waiting caller.
            var waitHandle = new ManualResetEvent(false);
            var requestId = Guid.NewGuid();
            var request = new RebootstrapRequest
            {
                FixtureId = fixtureId,
                RequestId = requestId,
                CorrelationId = correlationId
            };

            // The request ID makes the reply address unique to each call, so concurrent or retried
            // bootstraps never read each other's replies.
            var address = $"BootstrapResponse-{_name}:FixtureId[{fixtureId}]:[RequestId:{requestId}]";
            RebootstrapResponse response = null;

            const int queueExpiryInMinutes = 1;
            const int messageExpiryInSeconds = 30;

            var subscriptionOptions = ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                //Message should stay up to 30 seconds on the queue before expired. This is required to prevent old messages being received.
                .WithMessageExpiry(messageExpiryInSeconds.Seconds())
                //Bootstrap reply queue must not disappear when empty or we will stop receiving the bootstrap reply. Ensure queue isn't deleted when unused for 1-minute. 
                .WithQueueExpiry(queueExpiryInMinutes.Minutes())
                .WithDeleteQueueOnUnsubscribe(true);

            var subscriber = Sub.Create<RebootstrapResponse>((dto, context) =>
                {
                    response = dto;
                    waitHandle.Set();
                })
                .WithRoutingProperty(x => x.RequestId, requestId);

            // The reply subscription is made before publishing the request, so a fast reply can't
            // arrive before anyone is listening.
            _serviceBus.Subscribe(address, subscriber, subscriptionOptions);

            try
            {
                _serviceBus.Publish(request, x => { x.CorrelationId = correlationId; });
                if (!waitHandle.WaitOne(_bootstrapTimeout))
                {
                    throw new TimeoutException($"Rebootstrap Response was not received from remote nodes for fixture '{fixtureId}'.");
                }
                _logger.Debug("Rebootstrap response received for fixture [{0}], request id [{1}].", fixtureId, request.RequestId);
            }
            finally
            {
                // The per-request reply queue is removed on success, on timeout and on failure
                // alike.
                _serviceBus.Unsubscribe(address);
            }
            // response is set whenever the wait succeeds; a reply with no event list counts as an
            // empty history.
            return response.Events ?? Array.Empty<Event>();
        }

        public void Bootstrap(string fixtureId)
        {
            // Runs under the same lock as Start and Stop, so bootstraps for different fixtures on
            // this stream run one at a time.
            lock (_syncLock)
            {
                var metaData = MetricContextBuilder.New()
                    .Add("FixtureId", fixtureId)
                    .Add("Stream", _name)
                    .Build();
                using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), metaData))
                {
                    var correlationId = Guid.NewGuid();
                    // Starting at iteration 1 with a limit of 5 allows up to five attempts in
                    // total before giving up.
                    var rebootstrapSucceeded = Bootstrap(fixtureId, correlationId, 1, 5);
                    var eventHandlerSucceeded = false;
                    try
                    {
                        // BootstrappingFinished is raised even when the bootstrap failed, so
                        // aggregates always leave the rebootstrapping state.
                        BootstrappingFinished?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));
                        eventHandlerSucceeded = true;
                    }
                    catch (Exception exception)
                    {
                        _logger.Error(exception, $"EventHandler for BootstrappingFinished threw an error. FixtureId: {fixtureId}.");
                    }

                    // The result reports success only if both the bootstrap and the
                    // BootstrappingFinished handlers succeeded.
                    RaiseBootstrappingCompleteSafe(fixtureId, correlationId, rebootstrapSucceeded && eventHandlerSucceeded);
                }
            }
        }

        private bool Bootstrap(string fixtureId, Guid correlationId, int iteration, int maxRetries)
        {
            if (iteration > maxRetries)
            {
                return false;
            }

            // A warning marks the final attempt, so exhaustion can be seen in the logs before it
            // is reported as a failure.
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

                var events = GetAllEvents(fixtureId, correlationId);

                foreach (var evt in events)
                {
                    Bootstrapping?.Invoke(new BootstrappingEventArgs(fixtureId, correlationId, evt));
                }

                var shouldRebootstrap = false;
                // An empty history raises no LastEventBootstrapFinished and never asks for a
                // retry.
                if (events.Length > 0)
                {
                    // The last event in the reply is taken as the highest sequence number, so the
                    // reply is assumed to be in sequence order.
                    var sequenceNo = events[^1].SequenceNo;
                    var @event = new LastEventBootstrapFinishedEventArgs(fixtureId, correlationId, sequenceNo);
                    LastEventBootstrapFinished?.Invoke(@event);
                    shouldRebootstrap = @event.ShouldRebootstrap;
                }

                if (shouldRebootstrap)
                {
                    // The retry reuses the correlation ID so that every attempt of one bootstrap
                    // can be tied together.
                    return Bootstrap(fixtureId, correlationId, iteration + 1, maxRetries);
                }
                return true;
            }
            catch (Exception exception)
            {
                _logger.Warn(exception, "Exception occurred when dispatching messages for fixture with ID '{0}'", fixtureId);
                // Any failure, timeout included, ends the attempt with no further retry.
                return false;
            }
        }

        private void RaiseBootstrappingCompleteSafe(string fixtureId, Guid correlationId, bool bootstrapSuccessful)
        {            
            var handler = BootstrappingComplete;
            if (handler == null)
            {
                return;
            }

            var e = new BootstrappingCompleteEventArgs(fixtureId, correlationId, bootstrapSuccessful);
            // Each handler is called separately, so one that throws doesn't stop the others or
            // reach the bus thread.
            foreach (var del in handler.GetInvocationList())
            {
                try
                {
                    ((BootstrappingCompleteEventHandler)del)(e);
                }
                catch (Exception exception)
                {
                    _logger.Error(exception, $"EventHandler for BootstrappingComplete threw an error. FixtureId: {fixtureId}. This would have bubbled up to the RabbitMQ connection thread so it has been caught and swallowed.");
                }
            }
        }

        private void SubscribeForceRebootstrap()
        {
            // The name doesn't depend on the fixture, so Start(fixtureId) and Start() share a
            // single force-rebootstrap subscription.
            var forceRebootstrapMessageName = "ForceRebootstrap " + _name;
            if (forceRebootstrapMessageName == _forceSubscriptionId)
            {
                return;
            }

            UnsubscribeForceRebootstrap();

            var subscriptionOptions = GetServiceBusSubscriptionOptions();

            _serviceBus.Subscribe(forceRebootstrapMessageName, Sub.Create<ForceRebootstrapRequest>(HandleForceRebootstrap), subscriptionOptions);
            _forceSubscriptionId = forceRebootstrapMessageName;
        }

        /// <summary>
        /// Messages expire after 30 seconds and an unused queue after 1 minute; the queue is
        /// removed on unsubscribe.
        /// </summary>
        private static ServiceBusSubscriptionOptions GetServiceBusSubscriptionOptions()
        {
            const int queueExpiryInMinutes = 1;
            const int messageExpiryInSeconds = 30;

            var queueExpiryInMinutesTimespan = TimeSpan.FromMinutes(queueExpiryInMinutes);
            var messageExpiryInSecondsTimespan = TimeSpan.FromSeconds(messageExpiryInSeconds);

            var bootstrapSubscriptionOptions = ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                //Message should stay up to 30 seconds on the queue before expired. This is required to prevent old messages being received.
                .WithMessageExpiry(messageExpiryInSecondsTimespan)
                //Bootstrap reply queue must not disappear when empty or we will stop receiving the bootstrap reply. Ensure queue isn't deleted when unused for 1-minute. 
                .WithQueueExpiry(queueExpiryInMinutesTimespan)
                .WithDeleteQueueOnUnsubscribe(true);
            return bootstrapSubscriptionOptions;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
