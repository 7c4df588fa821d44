/*
 * Context that a publish configurator can change: a settable correlation id, and headers added one
 * pair at a time.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public interface IMessagePublishContext
    {
        Guid CorrelationId { get; set; }

        IEnumerable<KeyValuePair<string, string>> Headers { get; }

        void AddHeader(string key, string value);
    }
}
