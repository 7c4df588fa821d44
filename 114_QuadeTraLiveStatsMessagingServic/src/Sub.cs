/*
 * Subscription handlers that pair a typed callback with routing details. The bus sees them through
 * the non-generic Sub base, so handlers for different message types can share one array, as
 * SubscribeMulti takes. The base's static Create methods build instances, and adapt a one-argument
 * callback to the two-argument form by ignoring the delivery context. HandleMessage checks the
 * runtime type before it calls the callback.
 */
using System;
using System.Linq.Expressions;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public class Sub<TMessage> : Sub
    {
        private readonly RoutingDetail<TMessage> routingDetail;

        public Action<TMessage, IMessageDeliveryContext> Action { get; }

        public override RoutingDetail RoutingDetail => routingDetail;

        internal Sub(Action<TMessage, IMessageDeliveryContext> action, RoutingDetail<TMessage> routingDetail)
        {
            Action = action;
            this.routingDetail = routingDetail;
        }

        /// <summary>
        /// Throws ArgumentException when the object is not a TMessage. This includes null, because
        /// the is test is false for null. IsMessageOfHandledType runs the same test, so callers can
        /// check first.
        /// </summary>
        public override void HandleMessage(object message, IMessageDeliveryContext messageDeliveryContext)
        {
            if (message is TMessage)
            {
                Action((TMessage) message, messageDeliveryContext);
            }
            else
            {
                throw new ArgumentException("message of wrong type");
            }
        }

        public override Type TypeHandled => typeof(TMessage);

        public override bool IsMessageOfHandledType(object message) => message is TMessage;

        /// <summary>
        /// Returns a new Sub with the same callback and the routing detail from WithRoutingHeader.
        /// The original Sub keeps its own routingDetail reference.
        /// </summary>
        public Sub<TMessage> WithRoutingProperty<TValue>(Expression<Func<TMessage, TValue>> property, TValue value)
        {
            var rd = routingDetail.WithRoutingHeader(property, value);
            return new Sub<TMessage>(Action, rd);
        }
    }

    public abstract class Sub
    {
        public abstract RoutingDetail RoutingDetail { get; }

        public abstract void HandleMessage(object message, IMessageDeliveryContext messageDeliveryContext);

        public abstract Type TypeHandled { get; }

        public abstract bool IsMessageOfHandledType(object message);

        public static Sub<TMessage> Create<TMessage>(Action<TMessage> action)
        {
            return new Sub<TMessage>((message, context) => action(message), new RoutingDetail<TMessage>());
        }

        public static Sub<TMessage> Create<TMessage>(Action<TMessage, IMessageDeliveryContext> action)
        {
            return new Sub<TMessage>(action, new RoutingDetail<TMessage>());
        }

        public static Sub<TMessage> Create<TMessage>(Action<TMessage> action, RoutingDetail<TMessage> routingDetail)
        {
            return new Sub<TMessage>((message, context) => action(message), routingDetail);
        }

        public static Sub<TMessage> Create<TMessage>(Action<TMessage, IMessageDeliveryContext> action, RoutingDetail<TMessage> routingDetail)
        {
            return new Sub<TMessage>(action, routingDetail);
        }
    }
}
