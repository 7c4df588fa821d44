/*
 * Base for queued messages, holding the publish context and the UTC time stamped once at
 * construction, which MessageQueueBase compares against its expiry span.
 */
using System;
using QuadeTra.DateProviders;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    internal abstract class EnvelopeBase
    {
		public DateTime PublishedAtUtc { get; }

		public IMessagePublishContext Context { get; }

        protected EnvelopeBase(IMessagePublishContext context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            PublishedAtUtc = DateTimeProvider.UtcNow;
            Context = context;
        }
	}
}
