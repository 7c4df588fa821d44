/*
 * Adapts the typed SignalR hub context for the data platform hub to the client-notifier interface.
 * Each Notify method wraps the matching client callback in a lambda and passes it to the inherited
 * CallOnClients, so callers never touch the hub context themselves. The hub services in this
 * namespace call these methods from their event handlers.
 */
using QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.DataPlatform
{
    public sealed class DataPlatformHubBroadcaster: HubBroadcaster<DataPlatformHub, IDataPlatformHubClient>, IDataPlatformHubClientNotifier
    {
        /// <summary>
        /// The typed hub context goes straight to the base constructor. This class adds no fields,
        /// so each notification depends only on its own argument.
        /// </summary>
        public DataPlatformHubBroadcaster(IHubContext<DataPlatformHub, IDataPlatformHubClient> context) : base(context)
        {
        }
        
        /// <summary>
        /// The lambda captures the model instance. Because the record's properties are init-only,
        /// the caller cannot change it between this call and whenever the lambda runs.
        /// </summary>
        public void NotifyDataPlatformSubscriberStatusChanged(DataPlatformSubscriberStatus model)
        {
            CallOnClients(c => c.OnDataPlatformSubscriberStatusChanged(model));
        }

        /// <summary>
        /// Coverage flags are forwarded as bare booleans without a fixture id, so clients learn
        /// only true or false.
        /// </summary>
        public void NotifyDataPlatformSubscribableStatusChanged(bool isSubscribable)
        {
            CallOnClients(c => c.OnDataPlatformSubscribableStatusChanged(isSubscribable));
        }

        public void NotifyDataPlatformSubscriberProgressChanged(DataPlatformSubscriberProgress model)
        {
            CallOnClients(c => c.OnDataPlatformSubscriberProgressChanged(model));
        }

        public void NotifyDataPlatformPublisherStatusChanged(DataPlatformPublisherStatus model)
        {
            CallOnClients(c => c.OnDataPlatformPublisherStatusChanged(model));
        }

        public void NotifyDataPlatformPublishableStatusChanged(bool isPublishable)
        {
            CallOnClients(c => c.OnDataPlatformPublishableStatusChanged(isPublishable));
        }

        public void NotifyDataPlatformPublisherProgressChanged(DataPlatformPublisherProgress model)
        {
            CallOnClients( c => c.OnDataPlatformPublisherProgressChanged(model));
        }

        public void NotifyDataPlatformHeartbeatStatusChanged(DataPlatformHeartbeatStatus model)
        {
            CallOnClients(c => c.OnDataPlatformHeartbeatStatusChanged(model));
        }

        /// <summary>
        /// This is kept apart from the data platform publishable callback so clients can tell
        /// heartbeat-feed coverage from DataPlatform-feed coverage. The heartbeat hub service is
        /// what routes heartbeat-feed events here.
        /// </summary>
        public void NotifyDataPlatformHeartbeatPublishableStatusChanged(bool isPublishable)
        {
            CallOnClients(c => c.OnDataPlatformHeartbeatPublishableStatusChanged(isPublishable));
        }
    }
}
