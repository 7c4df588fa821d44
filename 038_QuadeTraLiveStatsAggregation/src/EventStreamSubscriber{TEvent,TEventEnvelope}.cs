/*
 * Keeps a service bus subscription to event envelopes for one named stream, optionally narrowed to
 * a single fixture, and sends each event to registered handlers. When dispatch fails or a
 * ForceRebootstrapRequest arrives, Bootstrap asks remote nodes for the fixture's full event list
 * over a per-request reply queue. It then raises Started, Bootstrapping, Finished and Complete so
 * aggregators can rebuild, and retries when a handler sets ShouldRebootstrap. Subscribe, Stop and
 * Bootstrap all take syncLock, so a rebootstrap never overlaps a subscription change. Start must
 * run before live events or force requests can arrive, and Stop or Dispose drops both bus
 * subscriptions.
 */
using System;
using System.Threading;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Aggregation
{
    public partial class EventStreamSubscriber<TEvent, TEventEnvelope> : IEventStreamSubscriber<TEvent>, IDisposable
        where TEvent : IEvent
        where TEventEnvelope : IEventEnvelope<TEvent>
    {
        /// <summary>
        /// Static, so there is one logger and one metric name generator per closed generic type,
        /// shared by all instances.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<EventStreamSubscriber<TEvent, TEventEnvelope>>();
        private static readonly MetricNameGenerator MetricNameGenerator = MetricNameGenerator.Create(typeof(EventStreamSubscriber<TEvent, TEventEnvelope>));
        private readonly IServiceBus serviceBus;
        private readonly TimeSpan bootstrapTimeout;
        /// <summary>
        /// Queue name of the active event subscription, or null when there is none; Subscribe
        /// compares against it to skip a repeated subscription.
        /// </summary>
        private string subscriptionId;
        /// <summary>
        /// Queue name of the active force-rebootstrap subscription, or null; it is kept apart from
        /// subscriptionId so each can be dropped on its own.
        /// </summary>
        private string forceSubscriptionId;

        /// <summary>
        /// Raised at the start of every attempt, so it can fire up to five times for one Bootstrap
        /// call when handlers keep asking for another pass.
        /// </summary>
        public event BootstrappingStatusEventHandler BootstrappingStarted;

        /// <summary>
        /// Raised once per public Bootstrap call, after all attempts, even when they failed.
        /// </summary>
        public event BootstrappingStatusEventHandler BootstrappingFinished;

        /// <summary>
        /// Raised per attempt with the replayed events; a handler sets ShouldRebootstrap to ask for
        /// another attempt.
        /// </summary>
        public event BootstrappingEventHandler<TEvent> Bootstrapping;        

        /// <summary>
        /// Raised last, and reports success only when the attempts succeeded and no
        /// BootstrappingFinished handler threw.
        /// </summary>
        public event BootstrappingCompleteEventHandler BootstrappingComplete;

        // The untyped members of IEventStreamSubscriber, for aggregators built on the untyped base.
        private BootstrappingEventHandler untypedBootstrapping;

        /// <summary>
        /// Untyped handlers are kept in their own delegate and raised after the typed ones, with
        /// the events filtered to DataContracts.Events.Event.
        /// </summary>
        event BootstrappingEventHandler IEventStreamSubscriber.Bootstrapping
        {
            add => untypedBootstrapping += value;
            remove => untypedBootstrapping -= value;
        }

        /// <summary>
        /// Untyped handlers register with the same dispatcher that DispatchEvents sends to.
        /// </summary>
        void IEventStreamSubscriber.SubscribeToIndividualEvents(Action<DataContracts.Events.Event> handler)
        {
            dispatcher.Register(this, handler);
        }

        public string Name { get; }

        /// <summary>
        /// Defaults the wait for a rebootstrap reply to 10 seconds.
        /// </summary>
        public EventStreamSubscriber(IServiceBus serviceBus, string name) : this(serviceBus, name, TimeSpan.FromSeconds(10))
        {
        }

        private readonly Dispatcher dispatcher = new Dispatcher();
        /// <summary>
        /// Guards both subscription ids and serialises Bootstrap; DispatchEvents does not take it,
        /// so live dispatch can run while a bootstrap holds it.
        /// </summary>
        private readonly object syncLock = new object();

        /// <summary>
        /// bootstrapTimeout bounds each single wait in GetAllEvents, not the whole retry loop.
        /// </summary>
        public EventStreamSubscriber(IServiceBus serviceBus, string name, TimeSpan bootstrapTimeout)
        {
            Guard.ArgumentNotNull(serviceBus, nameof(serviceBus));
            Guard.ArgumentNotEmpty(name, nameof(name));

            this.serviceBus = serviceBus;
            this.bootstrapTimeout = bootstrapTimeout;
            Name = name;
        }

        /// <summary>
        /// Subscribes to every fixture of the stream, using the plain Name as the queue name.
        /// </summary>
        public void Start()
        {
            Subscribe(null);
        }

        /// <summary>
        /// Narrows the subscription to one fixture; calling it after Start() replaces the
        /// all-fixture queue because the queue names differ.
        /// </summary>
        public void Start(string fixtureId)
        {
            Guard.ArgumentNotEmpty(fixtureId, "fixtureId");

            Subscribe(fixtureId);
        }

        /// <summary>
        /// Drops both bus subscriptions under the same lock that Subscribe takes.
        /// </summary>
        public void Stop()
        {
            lock (syncLock)
            {
                Unsubscribe();
                UnsubscribeForceRebootstrap();
            }
        }

        private void Subscribe(string fixtureId)
        {
            lock (syncLock)
            {
                // Runs on every Subscribe call, but SubscribeForceRebootstrap returns early once
                // its queue exists.
                SubscribeForceRebootstrap();
                // Example: Name "Scores" with fixture "F1" gives the queue
                // "Scores:[FixtureId:F1]"; without a fixture the queue is just "Scores".
                var name = 
                    fixtureId == null 
                        ? Name 
                        : Name + $":[FixtureId:{fixtureId}]";
                // The same name means the same filter is already active, so nothing is torn down
                // or rebuilt.
                if (name == subscriptionId)
                {
                    // Already subscribed
                    return;
                }

                // Only one event subscription is kept, so switching between all-fixture and
                // single-fixture mode drops the old queue first.
                Unsubscribe();

                var subscription = Sub.Create<TEventEnvelope>(DispatchEvents);

                if (fixtureId != null)
                {
                    // Routes on the envelope's FixtureId, so only envelopes for that fixture reach
                    // this queue; the cast throws for an envelope that does not implement
                    // IObjectWithFixtureId.
                    subscription = subscription.WithRoutingProperty<string>(dto => ((IObjectWithFixtureId)dto).FixtureId, fixtureId);
                }

                var subscriptionOptions = GetServiceBusSubscriptionOptions();

                serviceBus.Subscribe(name, subscription, subscriptionOptions);

                // Recorded only after serviceBus.Subscribe returns, so a failed subscribe leaves
                // subscriptionId null.
                subscriptionId = name;                
            }
        }

        /// <summary>
        /// Runs the full public Bootstrap, so it waits for syncLock and raises all four events.
        /// </summary>
        private void HandleForceRebootstrap(ForceRebootstrapRequest args)
        {
            Logger.Info("ForceRebootstrapRequest received for fixtureId: '{0}'", args.FixtureId);
            Bootstrap(args.FixtureId);
        }

        private void Unsubscribe()
        {
            if (subscriptionId == null)
            {
                // Not subscribed
                return;
            }

            // The id is cleared in finally, so a failed bus call still leaves the subscriber
            // marked as unsubscribed.
            try
            {
                serviceBus.Unsubscribe(subscriptionId);
            }
            finally
            {
                subscriptionId = null;
            }
        }

        private void UnsubscribeForceRebootstrap()
        {
            if (forceSubscriptionId == null)
            {
                // Not subscribed
                return;
            }

            try
            {
                serviceBus.Unsubscribe(forceSubscriptionId);
            }
            finally
            {
                forceSubscriptionId = null;
            }
        }

        /// <summary>
        /// Registration is independent of Start and Stop; handlers go onto the dispatcher that
        /// DispatchEvents sends to.
        /// </summary>
        public void SubscribeToIndividualEvents(Action<TEvent> handler)
        {
            dispatcher.Register(this, handler);
        }

        /// <summary>
        /// The first failing event stops the rest of the envelope, and the fixture is rebootstrapped
        /// on another task so the bus callback returns at once.
        /// </summary>
        private void DispatchEvents(TEventEnvelope envelope)
        {
            // Stays 0 in the log if the envelope fails before its first event is reached.
            var eventNo = 0;

            try
            {
                foreach (var evt in envelope.Events)
                {
                    // The number is taken before Send, so the log names the event whose dispatch
                    // failed.
                    eventNo = evt.SequenceNo;
                    dispatcher.Send(this, evt);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Exception occurred when dispatching domain event no. {0} for fixture '{1}'", eventNo, envelope.FixtureId);

                // The task calls the public Bootstrap, so it queues behind any bootstrap or
                // subscription change that holds syncLock.
                Task.Factory.StartNew(() => { Bootstrap(envelope.FixtureId); });
            }
        }

        /// <summary>
        /// Request and reply over the bus: a throwaway queue named after this stream, the fixture
        /// and a fresh RequestId receives the reply. It waits up to bootstrapTimeout and throws
        /// TimeoutException when nothing arrives, which the retrying Bootstrap turns into a failed
        /// attempt.
        /// </summary>
        private TEvent[] GetAllEvents(string fixtureId, Guid correlationId)
        {
            var waitHandle = new ManualResetEvent(false);
            
            var request = new RebootstrapRequest { FixtureId = fixtureId, RequestId = Guid.NewGuid(), CorrelationId = correlationId };
            var queueName = $"BootstrapResponse-{Name}:FixtureId[{fixtureId}]:[RequestId:{request.RequestId}]";
            RebootstrapResponse<TEvent> response = null;

            var queueExpiry = 30.Seconds();
            var messageExpiry = 1.Minutes();

            var subscriptionOptions = ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                .WithMessageExpiry(queueExpiry)
                .WithQueueExpiry(messageExpiry)
                .WithDeleteQueueOnUnsubscribe(true);

            // The callback stores the reply before setting the handle, so response is set whenever
            // WaitOne returns true; routing on RequestId keeps replies to other requests off this
            // queue.
            var sub = Sub.Create<RebootstrapResponse<TEvent>>((dto, context) =>
                {
                    response = dto;
                    waitHandle.Set();
                })
                .WithRoutingProperty(x => x.RequestId, request.RequestId);
            // The reply queue is created before the request goes out, so a fast reply has
            // somewhere to land.
            serviceBus.Subscribe(queueName, sub, subscriptionOptions);

            try
            {
                // The same correlation id is carried in the request body and stamped on the
                // message, which ties all attempts of one Bootstrap call together.
                serviceBus.Publish(request, context => { context.CorrelationId = correlationId; });
                
                if(!waitHandle.WaitOne(bootstrapTimeout))
                {
                    throw new TimeoutException($"Rebootstrap Response was not received from remote nodes for fixture '{fixtureId}'.");
                }
                Logger.Debug("Rebootstrap response received for fixture [{0}], request id [{1}].", fixtureId, request.RequestId);
            }
            finally
            {
                // The reply queue is removed whether the reply arrived, timed out or publishing
                // threw.
                serviceBus.Unsubscribe(queueName);                
            }

            return response.Events;
        }

        /// <summary>
        /// Runs up to five attempts under syncLock with one correlation id, then raises
        /// BootstrappingFinished and BootstrappingComplete.
        /// </summary>
        public void Bootstrap(string fixtureId)
        {
            lock (syncLock)
            {
                var metricsContext = MetricContextBuilder.New()
                    .Add("FixtureId", fixtureId)
                    .Add("Stream", Name)
                    .Build();

                using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(methodName: "Bootstrap"), metricsContext))
                {
                    var correlationId = Guid.NewGuid();
                    var bootstrapSuccessful = Bootstrap(fixtureId, correlationId, 1, 5);

                    var finishedEventSuccessful = false;

                    // A throwing Finished handler is logged and only turns the completion result
                    // to false, so Complete is still raised.
                    try
                    {
                        BootstrappingFinished?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));
                        finishedEventSuccessful = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, $"EventHandler for BootstrappingFinished threw an error. FixtureId: {fixtureId}.");
                    }

                    RaiseBootstrappingCompleteSafe(fixtureId, correlationId, bootstrapSuccessful && finishedEventSuccessful);
                }
            }
        }

        /// <summary>
        /// Recursive retry in which each call is one attempt. Example with maxRetries 5: attempts
        /// run at iterations 1 to 5 and the fifth logs a warning; if its handlers still ask for
        /// another pass, iteration 6 returns false. Any exception, including the reply timeout,
        /// ends the loop with false and does not retry.
        /// </summary>
        private bool Bootstrap(string fixtureId, Guid correlationId, int iteration, int maxRetries)
        {
            if (iteration > maxRetries)
            {
                return false;
            }

            if (iteration == maxRetries)
            {
                Logger.Warn("Rebootstrapping '{0}' for the last time!", fixtureId);
            }
            else
            {
                Logger.Info("Rebootstrap '{0}' started...", fixtureId);
            }

            try
            {
                Instrument.IncrementCounter("EventStreamSubscriber-Bootstrapping", 1, null);

                // Raised before the remote query, so ReadModelAggregatorBase marks its model as
                // rebootstrapping before the replay is fetched.
                BootstrappingStarted?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));
                var existingEvents = GetAllEvents(fixtureId, correlationId);

                var eventArgs = new BootstrappingEventArgs<TEvent>(fixtureId, correlationId, existingEvents);

                // Typed handlers run first, and each kind gets its own args object, so a flag set
                // on either one triggers the retry below.
                Bootstrapping?.Invoke(eventArgs);

                // Only events that are DataContracts.Events.Event reach untyped handlers; the ?.
                // passes null on when existingEvents is null.
                var untypedEventArgs = new BootstrappingEventArgs(fixtureId, correlationId, existingEvents?.OfType<DataContracts.Events.Event>().ToArray());
                untypedBootstrapping?.Invoke(untypedEventArgs);

                if (eventArgs.ShouldRebootstrap || untypedEventArgs.ShouldRebootstrap)
                {
                    return Bootstrap(fixtureId, correlationId, iteration + 1, maxRetries);
                }
                return true;
            }
            catch(Exception exception)
            {
                Logger.Warn(
                    exception, "Exception occurred when dispatching messages for fixture with ID '{0}'", fixtureId);
                return false;
            }            
        }

        /// <summary>
        /// Copies the delegate and calls each handler separately, so one throwing handler neither
        /// stops the rest nor escapes to the caller.
        /// </summary>
        private void RaiseBootstrappingCompleteSafe(string fixtureId, Guid correlationId, bool bootstrapSuccessful)
        {
            var eventHandler = BootstrappingComplete;

            if (eventHandler == null)
            {
                return;
            }
            
            var eventArgs = new BootstrappingCompleteEventArgs(fixtureId, correlationId, bootstrapSuccessful);

            var invocationList = eventHandler.GetInvocationList();
            foreach (BootstrappingCompleteEventHandler handler in invocationList)
            {
                try
                {
                    handler(eventArgs);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex,
                        $"EventHandler for BootstrappingComplete threw an error. FixtureId: {fixtureId}. This would have bubbled up to the RabbitMQ connection thread so it has been caught and swallowed.");
                }
            }
            
        }

        private void SubscribeForceRebootstrap()
        {
            // There is one force-rebootstrap queue per stream name, whichever fixture the event
            // subscription is narrowed to.
            var forceQueueName = $"ForceRebootstrap {Name}";

            if (forceQueueName == forceSubscriptionId)
            {
                return;
            }

            UnsubscribeForceRebootstrap();

            var subscriptionOptions = GetServiceBusSubscriptionOptions();

            serviceBus.Subscribe(forceQueueName, Sub.Create<ForceRebootstrapRequest>(HandleForceRebootstrap), subscriptionOptions);
            forceSubscriptionId = forceQueueName;
        }

        /// <summary>
        /// Shared by the event and force-rebootstrap queues; each queue may be deleted and
        /// recreated on start and is deleted when unsubscribed.
        /// </summary>
        private static ServiceBusSubscriptionOptions GetServiceBusSubscriptionOptions()
        {
            var queueExpiry = 30.Seconds();
            var messageExpiry = 1.Minutes();

            var subscriptionOptions = ServiceBusSubscriptionOptions.Default.WithCanDeleteAndRecreateQueueOnStart(true)
                .WithMessageExpiry(queueExpiry)
                .WithQueueExpiry(messageExpiry)
                .WithDeleteQueueOnUnsubscribe(true);

            return subscriptionOptions;
        }

        /// <summary>
        /// Only stops the bus subscriptions; registered handlers and event handlers stay attached.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

    }
}
