/*
 * Event-argument and context types that travel with messages: the publish and processing events
 * pair a message object with its context, and processing failures also carry the exception.
 * MessagePublishContext holds a correlation id plus a private header dictionary that callers
 * extend only through AddHeader. MessageDeliveryContext records the correlation id, publish and
 * arrival times and headers as received, and its setters are private, so values are fixed at
 * construction.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public class MessagePublishCompletedEventArgs : EventArgs
    {
        public object Message { get; }
        public IMessagePublishContext Context { get; }

        public MessagePublishCompletedEventArgs(object message, IMessagePublishContext context)
        {
            Message = message;
            Context = context;
        }
    }

    public class MessageProcessingCompletedEventArgs : EventArgs
    {
        public object Message { get; }
        public IMessageDeliveryContext Context { get; }

        public MessageProcessingCompletedEventArgs(object message, IMessageDeliveryContext context)
        {
            Message = message;
            Context = context;
        }
    }

    public class MessageProcessingFailedEventArgs : EventArgs
    {
        public object Message { get; }
        public IMessageDeliveryContext Context { get; }
        public Exception Exception { get; }

        public MessageProcessingFailedEventArgs(object message, IMessageDeliveryContext context, Exception exception)
        {
            Message = message;
            Context = context;
            Exception = exception;
        }
    }

    public class MessagePublishContext : IMessagePublishContext
    {
        /// <summary>
        /// The context owns this dictionary, because the constructor never keeps the caller's
        /// instance, so later changes the caller makes to its own dictionary do not reach this
        /// context.
        /// </summary>
        private readonly IDictionary<string, string> headers;

        public Guid CorrelationId { get; set; }

        public IEnumerable<KeyValuePair<string, string>> Headers
        {
            get { return headers; }
        }

        public MessagePublishContext(Guid correlationId, IDictionary<string, string> headers = null)
        {
            CorrelationId = correlationId;

            // Copies the supplied headers; a null argument yields an empty dictionary, so Headers
            // and AddHeader never see null.
            this.headers = headers != null
                               ? new Dictionary<string, string>(headers)
                               : new Dictionary<string, string>();
        }

        /// <summary>
        /// Each context built this way gets a fresh random correlation id.
        /// </summary>
        public MessagePublishContext(IDictionary<string, string> headers = null)
            : this(Guid.NewGuid(), headers)
        {
        }

        public void AddHeader(string key, string value)
        {
            // Dictionary.Add throws ArgumentException when the key already exists. That is
            // rethrown with the key in the message and the parameter named key, so an existing
            // header is never overwritten.
            try
            {
                headers.Add(key, value);
            }
            catch (ArgumentException)
            {
                throw new ArgumentException("Duplicate key: " + key, nameof(key));
            }
        }
    }

    public class MessageDeliveryContext : IMessageDeliveryContext
    {
        public Guid CorrelationId { get; private set; }
        public DateTime PublishedAt { get; private set; }
        public DateTime ArrivedAt { get; private set; }
        public IDictionary<string, string> Headers { get; private set; }

        public MessageDeliveryContext(Guid correlationId, DateTime publishedAt, DateTime arrivedAt,
                                      IDictionary<string, string> headers)
        {
            CorrelationId = correlationId;
            PublishedAt = publishedAt;
            ArrivedAt = arrivedAt;
            // The dictionary is stored by reference, unlike MessagePublishContext, so the caller
            // and this context share one instance.
            Headers = headers;
        }
    }
}
