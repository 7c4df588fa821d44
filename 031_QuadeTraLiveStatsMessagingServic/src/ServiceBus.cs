/*
 * In-process message bus over queue maps that it shares with the other buses from the same
 * factory. Subscribing adds a queue under a unique id to queues, starts it, and registers it in
 * subQueues for each handled type or in rpcQueues for its request and response pair. Unsubscribe
 * reverses those steps and shuts the queue down. Publish gives a message to every queue registered
 * for its exact type, along with a routing predicate, while Request sends to the first RPC queue
 * whose routing matches and blocks for the reply. ownSubscriptionIds limits Dispose to the queues
 * created through this bus.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    internal sealed class ServiceBus : IServiceBus
    {

        public IRoutingParametersExtractor RoutingParametersExtractor { get; }
        public InMemoryServiceBusOptions Options { get; }

        private static readonly ILogger Logger = LoggerManager.GetLogger<ServiceBus>();

        private readonly ConcurrentDictionary<string, IMessageQueue> queues;
        private readonly ConcurrentDictionary<Type, ConcurrentSet<ISubscriptionQueue>> subQueues;
        private readonly ConcurrentDictionary<Tuple<Type, Type>, ConcurrentSet<IRpcRequestQueue>> rpcQueues;

        /// <summary>
        /// Queues subscribed through this bus; Dispose shuts down these and leaves those of the other
        /// buses that share the queue maps.
        /// </summary>
        private readonly ConcurrentSet<string> ownSubscriptionIds = new ConcurrentSet<string>();

        /// <summary>
        /// Checked at the start of each public operation, and set only by Dispose after its own
        /// Unsubscribe calls.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The queue maps are the factory's, shared by every bus it creates, so a message published
        /// on one of them reaches the subscribers of all.
        /// </summary>
        internal ServiceBus(IRoutingParametersExtractor routingParametersExtractor, InMemoryServiceBusOptions options,
            ConcurrentDictionary<string, IMessageQueue> queues,
            ConcurrentDictionary<Type, ConcurrentSet<ISubscriptionQueue>> subQueues,
            ConcurrentDictionary<Tuple<Type, Type>, ConcurrentSet<IRpcRequestQueue>> rpcQueues)
        {
            if (routingParametersExtractor == null) throw new ArgumentNullException(nameof(routingParametersExtractor));
            if (options == null) throw new ArgumentNullException(nameof(options));

            RoutingParametersExtractor = routingParametersExtractor;
			Options = options;
            this.queues = queues;
            this.subQueues = subQueues;
            this.rpcQueues = rpcQueues;
        }

        /// <summary>
        /// Raised synchronously. MessagePublishingCompleted fires on the publisher's thread, and
        /// the two processing events fire wherever SubscriptionQueue calls the callbacks it is
        /// given in DoSubscribe.
        /// </summary>
        public event EventHandler<MessagePublishCompletedEventArgs> MessagePublishingCompleted;
        public event EventHandler<MessageProcessingCompletedEventArgs> MessageProcessingCompleted;
        public event EventHandler<MessageProcessingFailedEventArgs> MessageProcessingFailed;

        /// <summary>
        /// The null-conditional invoke skips raising when no handler is attached.
        /// </summary>
        private void OnMessagePublishCompleted(object message, IMessagePublishContext messagePublishContext)
        {
            MessagePublishingCompleted?.Invoke(this, new MessagePublishCompletedEventArgs(message, messagePublishContext));
        }

        private void OnMessageProcessingCompleted(object message, IMessageDeliveryContext context)
        {
            MessageProcessingCompleted?.Invoke(this, new MessageProcessingCompletedEventArgs(message, context));
        }

        private void OnMessageProcessingFailed(object message, IMessageDeliveryContext context, Exception exception)
        {
            MessageProcessingFailed?.Invoke(this, new MessageProcessingFailedEventArgs(message, context, exception));
        }

        public void Publish<T>(T message)
        {
            Publish(message, null);
        }

        public void Publish<T>(T message, Action<IMessagePublishContext> publishContextConfigurator)
        {
            if (disposed) throw new ObjectDisposedException(nameof(ServiceBus));

            ConcurrentSet<ISubscriptionQueue> queues;
            // The lookup uses the static type T and not the runtime type. A message published as
            // Publish<object> reaches only queues registered for object, and a type with no entry
            // returns before any routing work.
            if (!this.subQueues.TryGetValue(typeof(T), out queues))
                return; // no subscribers interested in this message type

            // Extracted once per publish, so every queue receives the same context instance.
            var routingParameters = RoutingParametersExtractor.ExtractForPublish(message);
            var context = new MessagePublishContext(routingParameters);

            // The configurator runs before any queue sees the context, so headers it adds take
            // part in routing.
            publishContextConfigurator?.Invoke(context);

            // Each queue gets this predicate, which tests a subscription's routing key parameters
            // against this message's headers.
            Func<Sub, bool> routingMatch = sub => RoutingDetailMatcher.RoutingDetailMatches(sub.RoutingDetail.RoutingKeyParameters, context.Headers);

			// Enumerates a snapshot of the set, so subscriptions added or removed concurrently do
			// not disturb the loop.
			foreach (var queue in queues)
			{
				queue.EnqueueMessage(message, context, routingMatch);
			}

            // Raised once the message is queued, before any handler has run, since delivery
            // happens on the queues' own tasks.
            OnMessagePublishCompleted(message, context);
        }

	    public void Subscribe<T>(string subscriptionId, Sub<T> subscription, ServiceBusSubscriptionOptions subscriptionOptions)
	    {
	        if (disposed) throw new ObjectDisposedException(nameof(ServiceBus));

            if (subscriptionId == null) throw new ArgumentNullException(nameof(subscriptionId));
            if (string.IsNullOrEmpty(subscriptionId)) throw new ArgumentException("Value not specified.", nameof(subscriptionId));
            if (subscription == null) throw new ArgumentNullException(nameof(subscription));

	        DoSubscribe(subscriptionId, new Sub[] { subscription }, subscriptionOptions);
	    }

	    /// <summary>
	    /// Puts several handlers behind one queue id, so they share its consuming tasks and
	    /// options.
	    /// </summary>
	    public void SubscribeMulti(string subscriptionId, ServiceBusSubscriptionOptions subscriptionOptions, params Sub[] subscriptions)
	    {
	        if (disposed) throw new ObjectDisposedException(nameof(ServiceBus));

            if (subscriptionId == null) throw new ArgumentNullException(nameof(subscriptionId));
            if (string.IsNullOrEmpty(subscriptionId)) throw new ArgumentException("Value not specified.", nameof(subscriptionId));
            if (subscriptions == null) throw new ArgumentNullException(nameof(subscriptions));
            if (subscriptions.Length == 0) throw new ArgumentException("Collection is empty.", nameof(subscriptions));

	        DoSubscribe(subscriptionId, subscriptions, subscriptionOptions);
	    }

		public void Subscribe<TRequest, TResponse>(string subscriptionId, RpcSub<TRequest, TResponse> subscription, ServiceBusSubscriptionOptions subscriptionOptions)
	    {
            if (disposed) throw new ObjectDisposedException(nameof(ServiceBus));

            if (subscriptionId == null) throw new ArgumentNullException(nameof(subscriptionId));
            if (string.IsNullOrEmpty(subscriptionId)) throw new ArgumentException("Value not specified.", nameof(subscriptionId));
            if (subscription == null) throw new ArgumentNullException(nameof(subscription));

            // This early check avoids building a queue for an id that is already known, and the
            // TryAdd below still decides the outcome when two callers race.
            if (queues.ContainsKey(subscriptionId))
                throw new ArgumentException("Message Queue with specified ID already exists.", nameof(subscriptionId));

            // A null options argument falls back to ServiceBusSubscriptionOptions.DefaultRpc.
            var queue = new RpcRequestQueue<TRequest, TResponse>(subscriptionId, subscription, subscriptionOptions ?? ServiceBusSubscriptionOptions.DefaultRpc);

            if (queues.TryAdd(subscriptionId, queue))
            {
                ownSubscriptionIds.Add(subscriptionId);
                // The queue is started before it is added to rpcQueues, so Request cannot pick it
                // while EnqueueRequest would still refuse it as not running.
                queue.Start();

                var key = Tuple.Create(typeof(TRequest), typeof(TResponse));
                // The set for a type pair is created on the first handler and is never removed,
                // only emptied by RemoveRequestHandler, which is why Request also checks Count.
                var handlers = rpcQueues.GetOrAdd(key, t => new ConcurrentSet<IRpcRequestQueue>());
                handlers.Add(queue);
            }
            else
            {
                // Another caller claimed the id between the check and TryAdd, so the unused queue
                // is disposed before the error is thrown.
                queue.Dispose();
                throw new ArgumentException("Message Queue with specified ID already exists.", nameof(subscriptionId));
            }
        }

        void DoSubscribe(string subscriptionId, Sub[] subscriptions, ServiceBusSubscriptionOptions subscriptionOptions)
        {
            if (queues.ContainsKey(subscriptionId))
                throw new ArgumentException("Message Queue with specified ID already exists.", nameof(subscriptionId));

            var queue = new SubscriptionQueue(subscriptionId, subscriptions, subscriptionOptions ?? ServiceBusSubscriptionOptions.Default, 
                OnMessageProcessingCompleted, OnMessageProcessingFailed);

            if (queues.TryAdd(subscriptionId, queue))
            {
                ownSubscriptionIds.Add(subscriptionId);
                queue.Start();

                // Distinct registers the queue once per type. Handlers for A, A and B give the
                // keys A and B.
                var keys = subscriptions.Select(s => s.TypeHandled).Distinct();
                foreach (var key in keys)
                {
                    var subs = subQueues.GetOrAdd(key, t => new ConcurrentSet<ISubscriptionQueue>());
                    subs.Add(queue);
                }
            }
            else
            {
                queue.Dispose();
                throw new ArgumentException("Message Queue with specified ID already exists.", nameof(subscriptionId));
            }
        }

        /// <summary>
        /// Any id in the shared map can be removed, including one subscribed through another bus,
        /// in which case ownSubscriptionIds.Remove simply returns false. An unknown id only logs a
        /// warning.
        /// </summary>
        public void Unsubscribe(string subscriptionId)
		{
            if (disposed) throw new ObjectDisposedException(nameof(ServiceBus));

            if (subscriptionId == null) throw new ArgumentNullException(nameof(subscriptionId));
            if (string.IsNullOrEmpty(subscriptionId)) throw new ArgumentException("Value not specified.", nameof(subscriptionId));

            IMessageQueue queue;
		    // TryRemove claims the id, so when two callers unsubscribe the same id, only one of
		    // them goes on to shut the queue down.
		    if (queues.TryRemove(subscriptionId, out queue))
            {
                ownSubscriptionIds.Remove(subscriptionId);
                // QueueType selects which lookup map the queue must be detached from.
                switch (queue.QueueType)
                {
                    case MessageQueueType.Subscription:
                        RemoveSubscription((ISubscriptionQueue)queue);
                        break;

                    case MessageQueueType.RequestHandler:
                        RemoveRequestHandler((IRpcRequestQueue)queue);
                        break;

                    case MessageQueueType.None:
                        throw new InvalidOperationException("Message Queue Type not specified.");

                    default:
                        throw new NotSupportedException($"Message Queue Type not recongnized: {queue.QueueType}");
                }

                // Shutdown stops the consumers, and Dispose runs only when the queue implements
                // IDisposable, since the as-cast yields null otherwise.
                queue.Shutdown();
                (queue as IDisposable)?.Dispose();

                if (Logger.IsDebugEnabled)
                    Logger.Debug("Message Queue was removed and shutdown successfully: {0}", subscriptionId);
            }
            else
            {
                if (Logger.IsWarnEnabled)
                    Logger.Warn("Couldn't remove subscription with ID: {0}. Subscription not found.", subscriptionId);
            }
        }

        /// <summary>
        /// Rebuilds from the queue's own subscriptions the type keys that DoSubscribe registered it
        /// under.
        /// </summary>
        void RemoveSubscription(ISubscriptionQueue queue)
        {
            var keys = queue.Subscriptions.Select(s => s.TypeHandled).Distinct();
            foreach (var key in keys)
            {

                ConcurrentSet<ISubscriptionQueue> subs;
                if (subQueues.TryGetValue(key, out subs))
                {
                    subs.Remove(queue);
                }
            }
        }

        void RemoveRequestHandler(IRpcRequestQueue queue)
        {
                // Tuple compares by value, so this key finds the entry created with Tuple.Create
                // in Subscribe.
                var key = Tuple.Create(queue.RequestType, queue.ResponseType);

                ConcurrentSet<IRpcRequestQueue> subs;
                if (rpcQueues.TryGetValue(key, out subs))
                {
                    subs.Remove(queue);
                }
        }

	    /// <summary>
	    /// Every Request overload ends in the four-argument form, which uses
	    /// Options.DefaultRequestTimeout and a null configurator where none is given.
	    /// </summary>
	    public TResponse Request<TRequest, TResponse>(TRequest request)
	    {
	        return Request<TRequest, TResponse>(request, Options.DefaultRequestTimeout);
	    }

        public TResponse Request<TRequest, TResponse>(TRequest request, TimeSpan timeout)
		{
            return Request<TRequest, TResponse>(request, timeout, null);
		}

        public TResponse Request<TRequest, TResponse>(TRequest request, Action<IMessagePublishContext> publishContextConfigurator)
        {
            return Request<TRequest, TResponse>(request, Options.DefaultRequestTimeout, publishContextConfigurator);
        }

	    public TResponse Request<TRequest, TResponse>(TRequest request, TimeSpan timeout, Action<IMessagePublishContext> publishContextConfigurator)
        {
            if (disposed) throw new ObjectDisposedException(nameof(ServiceBus));

            var key = Tuple.Create(typeof (TRequest), typeof (TResponse));
            ConcurrentSet<IRpcRequestQueue> handlerQueues;

            // Count matters because emptied handler sets stay in the map after their last handler
            // unsubscribes.
            if (rpcQueues.TryGetValue(key, out handlerQueues) && handlerQueues.Count > 0)
            {
                var routingParameters = RoutingParametersExtractor.ExtractForPublish(request);
                var context = new MessagePublishContext(routingParameters);

                publishContextConfigurator?.Invoke(context);

                // Takes the first match in the set's snapshot order. When several handlers match,
                // this code does not define which one answers.
                var handlerQueue = handlerQueues.FirstOrDefault(q => RoutingDetailMatcher.RoutingDetailMatches(q.RoutingDetail.RoutingKeyParameters, context.Headers));
                if (handlerQueue != null)
                {
                    var response = default(TResponse);

                    // Subscribe stores only RpcRequestQueue<TRequest, TResponse> under this type
                    // pair, so the cast matches the key.
                    var queue = (IRpcRequestQueue<TRequest, TResponse>)handlerQueue;

                    var waitHanlde = new ManualResetEventSlim(false);

                    // The callback runs on a consuming task. It stores the response before calling
                    // Set, so a successful Wait reads the value.
                    queue.EnqueueRequest(request, context, r =>
                    {
                        response = r;
                        waitHanlde.Set();
                    });

                    // With a 5 s timeout and a handler that takes 7 s, this throws after 5 s. The
                    // handler still finishes, and its callback then sets a response that nothing
                    // reads.
                    if (!waitHanlde.Wait(timeout))
                        throw new RpcRequestTimeoutException("RPC request timed out. Processing Queue ID: " + handlerQueue.Id);

                    return response;
                }
            }

            // Reached when no set exists for the type pair, the set is empty, or no handler's
            // routing matches.
            throw new InvalidOperationException("No suitable RPC request handler found to process specified request.");
        }

        public void Dispose()
        {
            // Shuts down every queue still subscribed through this bus, then sets the flag so that
            // later calls throw.
            if (disposed) return;
            // Unsubscribe removes each id from ownSubscriptionIds as it runs, and iterating a
            // copied list keeps the loop apart from those removals. The flag has to stay false
            // during the loop, because Unsubscribe throws once it is set.
            foreach (var subscriptionId in ownSubscriptionIds.ToList())
                Unsubscribe(subscriptionId);
            disposed = true;
        }
    }
}
