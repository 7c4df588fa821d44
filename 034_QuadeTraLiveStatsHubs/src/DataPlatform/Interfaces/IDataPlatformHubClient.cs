/*
 * Client callbacks for data platform changes, each returning a Task: status, progress and an
 * availability flag for subscriber and publisher, and status and a publishable flag for heartbeat.
 */
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;

public interface IDataPlatformHubClient
{
    Task OnDataPlatformSubscriberStatusChanged(DataPlatformSubscriberStatus model);

    /// <summary>
    /// Availability callbacks pass the bare new flag rather than a model.
    /// </summary>
    Task OnDataPlatformSubscribableStatusChanged(bool isSubscribable);

    Task OnDataPlatformSubscriberProgressChanged(DataPlatformSubscriberProgress model);

    Task OnDataPlatformPublisherStatusChanged(DataPlatformPublisherStatus model);
    
    Task OnDataPlatformPublishableStatusChanged(bool isPublishable);
    
    Task OnDataPlatformPublisherProgressChanged(DataPlatformPublisherProgress model);

    Task OnDataPlatformHeartbeatStatusChanged(DataPlatformHeartbeatStatus model);

    Task OnDataPlatformHeartbeatPublishableStatusChanged(bool isPublishable);
}
