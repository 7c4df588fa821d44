/*
 * Base for a queue that holds envelopes in a BlockingCollection and delivers them on a fixed
 * number of long-running tasks, each calling the subclass's ProcessMessage. Start creates a fresh
 * cancellation source, rebuilds a collection that Shutdown completed, and starts the tasks.
 * Shutdown completes adding, cancels and waits for every task. syncLock serializes Start and
 * Shutdown, while AddMessage runs without it. Envelopes that waited longer than the configured
 * expiry are dropped instead of processed.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.DateProviders;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    internal abstract class MessageQueueBase<TMessageEnvelope> : IDisposable where TMessageEnvelope : EnvelopeBase
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<MessageQueueBase<TMessageEnvelope>>();

		private readonly object syncLock = new object();

		/// <summary>
		/// Zero turns expiry off, including when MessageExpiryTime is unset, since
		/// GetValueOrDefault then yields TimeSpan.Zero.
		/// </summary>
		private readonly TimeSpan messageExpirySpan;

        /// <summary>
        /// One slot per consuming task, with the count fixed by NumberOfThreads at construction.
        /// </summary>
        private readonly Task[] tasks;

        private BlockingCollection<TMessageEnvelope> queue;
        private CancellationTokenSource cancellationTokenSource;

        public string Id { get; }

		protected MessageQueueBase(string id, ServiceBusSubscriptionOptions options)
		{
			if (id == null) throw new ArgumentNullException(nameof(id));
			if (id.Length == 0) throw new ArgumentException("Value is empty.", nameof(id));
			if (options == null) throw new ArgumentNullException(nameof(options));

            Id = id;
            queue = new BlockingCollection<TMessageEnvelope>();
			messageExpirySpan = options.MessageExpiryTime.GetValueOrDefault();
			tasks = new Task[options.NumberOfThreads];
		}

		public bool IsRunning { get; private set; }

		public void Start()
		{
			lock (syncLock)
			{
				if (IsRunning)
				{
					if (Logger.IsWarnEnabled) Logger.Warn("Queue is already started.");
					return;
				}

				try
				{
					if (Logger.IsDebugEnabled) Logger.Debug($"Starting {tasks.Length} consuming task(s)...");

                    cancellationTokenSource = new CancellationTokenSource();

					// A collection completed by Shutdown cannot accept messages again, so it is
					// replaced, keeping any messages that were not yet consumed.
					if (queue.IsAddingCompleted)
					{
						queue = new BlockingCollection<TMessageEnvelope>(new ConcurrentQueue<TMessageEnvelope>(queue));
					}

					// Construct and start consuming tasks
					tasks.Length.Times(i =>
					{
						// LongRunning asks the scheduler for a dedicated thread, because each task
						// blocks in GetConsumingEnumerable for as long as the queue runs.
						tasks[i] = Task.Factory.StartNew(DeliverMessages,
							cancellationTokenSource.Token,
							TaskCreationOptions.LongRunning,
							TaskScheduler.Default);
					});

					if (Logger.IsDebugEnabled) Logger.Debug($"{tasks.Length} consuming task(s) started.");

				}
				finally
				{
					IsRunning = true;
				}
			}
		}

		public void Shutdown()
		{
			lock (syncLock)
			{
				if (!IsRunning) return;

				IsRunning = false;

				// After CompleteAdding, further Add calls throw, and cancelling ends
				// GetConsumingEnumerable even while items remain, so items that are not yet
				// consumed stay for the next Start.
				queue.CompleteAdding();
                cancellationTokenSource.Cancel();

				try
				{
					foreach (var t in tasks)
					{
					    try
					    {
					        // Wait rethrows task failures wrapped in AggregateException. Handle
					        // returns true for each of them, so Shutdown never throws from here,
					        // and only failures other than cancellation are logged.
					        t.Wait();
					    }
					    catch (AggregateException am)
					    {
					        am.Handle(ce =>
					        {
					            if (!(ce is OperationCanceledException))
					                Logger.Warn(ce, "Exception caught while waiting for the consuming task to complete during queue shutdown.");

					            return true;
					        });
					    }
					}
				}
				finally
				{
					// Drops the references to the finished tasks so that Start can fill the slots
					// again.
					Array.Clear(tasks, 0, tasks.Length);
				}
			}
		}

		private void DeliverMessages()
		{
			try
			{
                // Every task reads the same collection and each envelope goes to one of them.
                // Enumeration blocks until an item arrives or the token is cancelled.
                foreach (var envelope in queue.GetConsumingEnumerable(cancellationTokenSource.Token))
				{
					Debug.Assert(envelope != null);

					var now = DateTimeProvider.UtcNow;

					//If message in queue longer than expiry span and value > 0  discard.
					if (messageExpirySpan > TimeSpan.Zero)
					{
						var inQueueTime = now - envelope.PublishedAtUtc;

						if (inQueueTime > messageExpirySpan)
						{
							if (Logger.IsWarnEnabled)
								Logger.Warn("Message expired and will not be delivered (correlation id: {0}; subscription id: {1}; in queue:{2}; expiry time:{3}).",
									envelope.Context.CorrelationId, Id, inQueueTime, messageExpirySpan);
							continue;
						}
					}

					if (Logger.IsDebugEnabled) Logger.Debug("Consuming message (correlation id: {0}, subscription id: {1}).", envelope.Context.CorrelationId, Id);

					try
					{
						// ToDictionary gives the handler its own copy of the publish headers.
						var deliverContext = new MessageDeliveryContext(envelope.Context.CorrelationId,
							envelope.PublishedAtUtc, now,
							envelope.Context.Headers.ToDictionary(item => item.Key, item => item.Value));

						ProcessMessage(envelope, deliverContext);
					}
					catch (Exception ex)
					{
						Logger.Error(ex, "Failed to handle the message consumed from queue (correllation id: {0}, subscription id: {1}).",
							envelope.Context.CorrelationId, Id);
					}
				}
			}
			catch (OperationCanceledException ex)
			{
				if (Logger.IsDebugEnabled) Logger.Debug(ex, "ID:{0} DeliverMessages task cancelled.", Id);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "ID:{0} DeliverMessages task failed.", Id);
			}
		}

		protected abstract void ProcessMessage(TMessageEnvelope envelope, IMessageDeliveryContext context);

		/// <summary>
		/// Add throws once Shutdown has completed adding. RpcRequestQueue.EnqueueRequest checks
		/// IsRunning before calling here.
		/// </summary>
		protected void AddMessage(TMessageEnvelope envelope)
		{
		    if (Logger.IsDebugEnabled)
		        Logger.Debug($"Adding message to queue (correllation id: {envelope.Context.CorrelationId})");

		    queue.Add(envelope);

            if (Logger.IsDebugEnabled)
		        Logger.Debug($"Message added to queue (correllation id: {envelope.Context.CorrelationId})");
		}

        public void Dispose()
        {

            // Stops the consumers first so that none of them is still enumerating when the
            // collection is disposed. A second Shutdown returns at once because IsRunning is
            // already false.
            Shutdown();
            queue.Dispose();
        }
    }
}
