/*
 * Queues published messages for a fixed, non-empty set of subscriptions and delivers each message
 * to exactly one of them. EnqueueMessage returns false without queuing when the queue is not
 * running, or when no subscription both handles the message's type and passes the caller's match
 * predicate. Otherwise it wraps the message, its context and the chosen subscription in an
 * Envelope and passes it to the base queue. ProcessMessage runs that subscription's handler and
 * then the optional completion callback. If either throws, it logs the exception and calls the
 * optional failure callback instead of letting it escape.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    internal class SubscriptionQueue : MessageQueueBase<SubscriptionQueue.Envelope>, ISubscriptionQueue
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<SubscriptionQueue>();

        private readonly Action<object, IMessageDeliveryContext> messageProcessingCompleted;
        private readonly Action<object, IMessageDeliveryContext, Exception> messageProcessingFailed;

        public SubscriptionQueue(
            string id,
            Sub[] subscriptions,
            ServiceBusSubscriptionOptions options,
            Action<object, IMessageDeliveryContext> messageProcessingCompleted = null,
            Action<object, IMessageDeliveryContext, Exception> messageProcessingFailed = null)
            : base(id, options)
        {
            if (subscriptions == null) { throw new ArgumentNullException(nameof(subscriptions)); }
            // An empty array would make Array.Find in EnqueueMessage always return null, so the
            // queue could never accept a message.
            if (subscriptions.Length == 0) { throw new ArgumentException("Collection is empty.", nameof(subscriptions)); }
            Subscriptions = subscriptions;
            this.messageProcessingCompleted = messageProcessingCompleted;
            this.messageProcessingFailed = messageProcessingFailed;
        }

        public MessageQueueType QueueType => MessageQueueType.Subscription;

        public Sub[] Subscriptions { get; }

        public bool EnqueueMessage(object message, IMessagePublishContext context, Func<Sub, bool> matchSubscription)
        {
            if (message == null) { throw new ArgumentNullException(nameof(message)); }
            if (context == null) { throw new ArgumentNullException(nameof(context)); }

            if (!IsRunning)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Queue closed from adding new messages. Message ignored (correllation id: {context.CorrelationId}).");
                }
                return false;
            }

            // A null predicate matches every subscription, which leaves only the type check to
            // decide.
            if (matchSubscription == null) { matchSubscription = sub => true; }

            // Array.Find takes the first match in array order, so when two subscriptions handle
            // the same message type, only the earlier one receives it.
            var sub = Array.Find(Subscriptions, s => s.IsMessageOfHandledType(message) && matchSubscription(s));
            if (sub == null)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Message routing details do not match any subscription. Message ignored (correllation id: {context.CorrelationId}).");
                }
                return false;
            }

            AddMessage(new Envelope(message, context, sub));
            return true;
        }

        protected override void ProcessMessage(Envelope envelope, IMessageDeliveryContext context)
        {
            try
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Start processing message (correllation id: {context.CorrelationId}).");
                }
                envelope.Subscription.HandleMessage(envelope.Message, context);
                // This callback runs only after the handler returns normally. An exception thrown
                // by the callback itself is caught below and reported through the failure
                // callback.
                messageProcessingCompleted?.Invoke(envelope.Message, context);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Subscriber failed to handle delivered message (correllation id: {0}, subscritpion id: {1}.",
                    context.CorrelationId, Id);
                messageProcessingFailed?.Invoke(envelope.Message, context, ex);
            }
        }

        /// <summary>
        /// Carries the subscription chosen at enqueue time, so delivery does not repeat the match.
        /// </summary>
        [SuppressMessage("ReSharper", "ClassWithVirtualMembersNeverInherited.Local", Justification = "As designed.")]
        internal sealed class Envelope : EnvelopeBase
        {
            public Envelope(object message, IMessagePublishContext context, Sub sub)
                : base(context)
            {
                if (message == null) { throw new ArgumentNullException(nameof(message)); }
                if (sub == null) { throw new ArgumentNullException(nameof(sub)); }

                Message = message;
                Subscription = sub;
            }

            public object Message { get; }

            public Sub Subscription { get; }
        }
    }
}
