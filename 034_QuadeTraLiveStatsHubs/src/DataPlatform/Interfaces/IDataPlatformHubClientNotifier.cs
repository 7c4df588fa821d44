/*
 * Void-returning Notify methods that mirror the IDataPlatformHubClient callbacks one for one, in
 * the same order and with the same argument types, including the three boolean availability flags.
 */
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;

public interface IDataPlatformHubClientNotifier
{
    void NotifyDataPlatformSubscriberStatusChanged(DataPlatformSubscriberStatus model);

    void NotifyDataPlatformSubscribableStatusChanged(bool isSubscribable);

    void NotifyDataPlatformSubscriberProgressChanged(DataPlatformSubscriberProgress model);

    void NotifyDataPlatformPublisherStatusChanged(DataPlatformPublisherStatus model);

    void NotifyDataPlatformPublishableStatusChanged(bool isPublishable);

    void NotifyDataPlatformPublisherProgressChanged(DataPlatformPublisherProgress model);

    void NotifyDataPlatformHeartbeatStatusChanged(DataPlatformHeartbeatStatus model);

    void NotifyDataPlatformHeartbeatPublishableStatusChanged(bool isPublishable);
}
