/*
 * Client callbacks for live stream publishing: connection state, publish progress, whether
 * publishing is enabled, and whether it is publishable.
 */
using QuadeTra.LiveStats.Hubs.LiveStream.Models;

namespace QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;

public interface ILiveStreamHubClient
{
    Task OnLiveStreamPublisherConnectionStatusChanged(LiveStreamConnectionState liveStreamConnectionState);

    Task OnLiveStreamPublishProgressChanged(ProgressState liveStreamProgress);

    Task OnLiveStreamPublishStateChanged(bool isEnabled);

    Task OnLiveStreamPublishableStatusChanged(bool isEnabled);
}
