/*
 * Queue for one RPC handler. EnqueueRequest wraps a request and its response callback in an
 * Envelope, and a consuming task later passes the request and delivery context to rpcSub.Action
 * and hands the result to the callback. ServiceBus.Request chooses this queue by its request and
 * response types and by RoutingDetail, then blocks until the callback runs or its timeout passes.
 */
using System;
using System.Diagnostics;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    internal sealed class RpcRequestQueue<TRequest, TResponse> : MessageQueueBase<RpcRequestQueue<TRequest, TResponse>.Envelope>, IRpcRequestQueue<TRequest, TResponse>
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<RpcRequestQueue<TRequest, TResponse>>();

        public MessageQueueType QueueType
        {
            [DebuggerStepThrough] get { return MessageQueueType.RequestHandler; }
        }

        public Type RequestType
        {
            [DebuggerStepThrough] get { return typeof(TRequest); }
        }

        public Type ResponseType
		{
            [DebuggerStepThrough] get { return typeof(TResponse); }
		}

		public RoutingDetail RoutingDetail
        {
            // Taken from the subscription, and ServiceBus.Request matches it against the publish
            // headers.
            [DebuggerStepThrough] get { return rpcSub.RoutingDetail; }
        }

		private readonly RpcSub<TRequest, TResponse> rpcSub;

		public RpcRequestQueue(string id, RpcSub<TRequest, TResponse> rpcSub, ServiceBusSubscriptionOptions options) : base(id, options)
        {
			if (rpcSub == null) throw new ArgumentNullException(nameof(rpcSub));

			this.rpcSub = rpcSub;
		}

		public bool EnqueueRequest(TRequest request, IMessagePublishContext context, Action<TResponse> handleResponse)
		{
			if (request == null) throw new ArgumentNullException(nameof(request));
			if (context == null) throw new ArgumentNullException(nameof(context));
			if (handleResponse == null) throw new ArgumentNullException(nameof(handleResponse));

			// Returns false instead of throwing when stopped, since after Shutdown the collection
			// no longer accepts items.
			if (!IsRunning)
			{
				if (Logger.IsDebugEnabled)
                    Logger.Debug($"Queue {Id} is closed. Request was not accepted (correllation id: {context.CorrelationId}).");

				return false;
			}

		    AddMessage(new Envelope(request, context, handleResponse));

		    return true;
		}

		/// <summary>
		/// If the action throws, the error is only logged and the callback never runs, so a waiting
		/// ServiceBus.Request ends with RpcRequestRequestTimeoutException when its timeout passes.
		/// </summary>
		protected override void ProcessMessage(Envelope envelope, IMessageDeliveryContext context)
		{
			try
			{
				if (Logger.IsDebugEnabled) Logger.Debug("Start processing RPC request (correllation id: {0}).", context.CorrelationId);

				var response = rpcSub.Action(envelope.Request, context);
				envelope.HandleResponse(response);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Failed to handle delivered RPC request (correllation id: {0}, subscritpion id: {1}.",
					context.CorrelationId, Id);
			}
		}

		/// <summary>
		/// Carries the request and the callback that receives its response, in addition to the base
		/// context and publish time.
		/// </summary>
		internal sealed class Envelope : EnvelopeBase
		{
			public TRequest Request { get; }

			public Action<TResponse> HandleResponse { get; }

            public Envelope(TRequest request, IMessagePublishContext context, Action<TResponse> handleResponse) : base(context)
			{
				if (request == null) throw new ArgumentNullException(nameof(request));
				if (handleResponse == null) throw new ArgumentNullException(nameof(handleResponse));

				Request = request;
				HandleResponse = handleResponse;
			}
		}
    }
}
