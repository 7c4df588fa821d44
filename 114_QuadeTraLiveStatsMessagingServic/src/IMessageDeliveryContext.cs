/*
 * Read-only metadata that comes with each delivered message: its correlation id, publish and
 * arrival times, and headers.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public interface IMessageDeliveryContext
    {
        Guid CorrelationId { get; }

        DateTime PublishedAt { get; }

        DateTime ArrivedAt { get; }

        IDictionary<string, string> Headers { get; }
    }
}
