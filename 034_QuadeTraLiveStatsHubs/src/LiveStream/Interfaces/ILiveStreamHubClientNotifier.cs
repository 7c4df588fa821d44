/*
 * Void-returning Notify methods that match the ILiveStreamHubClient callbacks one for one and take
 * the same argument types.
 */
using QuadeTra.LiveStats.Hubs.LiveStream.Models;

namespace QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;

public interface ILiveStreamHubClientNotifier
{
    void NotifyLiveStreamPublisherConnectionStatusChanged(LiveStreamConnectionState liveStreamConnectionState);

    void NotifyLiveStreamPublishProgressChanged(ProgressState liveStreamProgress);

    void NotifyLiveStreamPublishStateChanged(bool isEnabled);

    void NotifyLiveStreamPublishableStatusChanged(bool isPublishable);
}
