/*
 * Pairs an RPC request handler with the routing detail that selects which requests it receives.
 * The Create overloads wrap handlers that ignore the delivery context into the two-argument form
 * and use an empty RoutingDetail when none is given. WithRoutingProperty returns a new instance
 * with one more routing header and the same handler.
 */
using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public class RpcSub<TRequest, TResponse>
    {
        public RoutingDetail<TRequest> RoutingDetail { get; private set; }

        public Func<TRequest, IMessageDeliveryContext, TResponse> Action { get; private set; }

        /// <summary>
        /// Private, so instances come only from Create or WithRoutingProperty.
        /// </summary>
        private RpcSub(Func<TRequest, IMessageDeliveryContext, TResponse> action, RoutingDetail<TRequest> routingDetail)
		{
            Action = action;
            RoutingDetail = routingDetail;
        }

        public static RpcSub<TRequest, TResponse> Create(Func<TRequest, TResponse> action)
        {
            return new RpcSub<TRequest, TResponse>((request, context) => action.Invoke(request), new RoutingDetail<TRequest>());
        }

        public static RpcSub<TRequest, TResponse> Create(Func<TRequest, IMessageDeliveryContext, TResponse> action)
        {
            return new RpcSub<TRequest, TResponse>(action, new RoutingDetail<TRequest>());
        }

        public static RpcSub<TRequest, TResponse> Create(Func<TRequest, TResponse> action, RoutingDetail<TRequest> routingDetail)
        {
            return new RpcSub<TRequest, TResponse>((request, context) => action.Invoke(request), routingDetail);
        }

        public static RpcSub<TRequest, TResponse> Create(Func<TRequest, IMessageDeliveryContext, TResponse> action, RoutingDetail<TRequest> routingDetail)
        {
            return new RpcSub<TRequest, TResponse>(action, routingDetail);
        }

        public RpcSub<TRequest, TResponse> WithRoutingProperty<TValue>(System.Linq.Expressions.Expression<Func<TRequest, TValue>> property,
                                                                       TValue value)
		{
		    // Throws ArgumentException if the key already exists or the property path lacks the
		    // RouteOn attributes; this instance is left unchanged either way.
		    var routingDetail = RoutingDetail.WithRoutingHeader(property, value);
            return new RpcSub<TRequest, TResponse>(Action, routingDetail);
		}
	}
}
