/*
 * Contract for getting routing key-value pairs from an outgoing message and listing the routing
 * property names of a message type.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public interface IRoutingParametersExtractor
    {
        IDictionary<string, string> ExtractForPublish<TMessage>(TMessage message);
        IList<string> GetAllRoutingProperties(System.Type messageType);
    }
}
