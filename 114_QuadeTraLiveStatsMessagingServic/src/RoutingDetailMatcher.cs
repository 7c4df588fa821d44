using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    /// <summary>
    /// Decides whether a published message's headers satisfy a subscription's routing detail.
    /// </summary>
    public static class RoutingDetailMatcher
    {
        /// <summary>
        /// True when every routing key parameter of the subscription is among the headers with the
        /// same value; a subscription with no routing parameters takes every message.
        /// </summary>
        public static bool RoutingDetailMatches(IEnumerable<KeyValuePair<string, string>> routingKeyParameters,
                                                IEnumerable<KeyValuePair<string, string>> headers)
        {
            var headerValues = headers.ToDictionary(h => h.Key, h => h.Value);

            return routingKeyParameters.All(p => headerValues.TryGetValue(p.Key, out var value)
                                                 && string.Equals(p.Value, value, StringComparison.Ordinal));
        }
    }
}
