using QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;
using QuadeTra.LiveStats.Hubs.LiveStream.Models;
using Microsoft.AspNetCore.SignalR;
namespace QuadeTra.LiveStats.Hubs.LiveStream;

/// <summary>
/// Broadcasts changes to the LiveStream server to client app via SignalR.
/// </summary>
public sealed class LiveStreamHubBroadcaster : HubBroadcaster<LiveStreamHub, ILiveStreamHubClient>, ILiveStreamHubClientNotifier
{
    /// <summary>
    /// The hub context type ties this broadcaster to LiveStreamHub clients only.
    /// </summary>
    public LiveStreamHubBroadcaster(IHubContext<LiveStreamHub, ILiveStreamHubClient> context) : base(context)
    {
    }

    /// <summary>
    /// Notifies about changes to the LiveStream server.
    /// </summary>
    /// <param name="liveStreamConnectionState">New state of the liveStream server connection.</param>
    public void NotifyLiveStreamPublisherConnectionStatusChanged(LiveStreamConnectionState liveStreamConnectionState)
    {
        CallOnClients(c => c.OnLiveStreamPublisherConnectionStatusChanged(liveStreamConnectionState));
    }

    /// <summary>
    /// Notifies about changes to the publish liveStream progress.
    /// </summary>
    /// <param name="liveStreamProgress">The LiveStream progress.</param>
    public void NotifyLiveStreamPublishProgressChanged(ProgressState liveStreamProgress)
    {
        // The progress state object is passed on to the clients as is; this method neither
        // validates it nor copies it.
        CallOnClients(c => c.OnLiveStreamPublishProgressChanged(liveStreamProgress));
    }

    /// <summary>
    /// Notifies about changes to the publish liveStream state.
    /// </summary>
    /// <param name="isEnabled">A value indicating whether liveStream connection is enabled or disabled.</param>
    public void NotifyLiveStreamPublishStateChanged(bool isEnabled)
    {
        // A single boolean carries both the start and stop notifications, with true meaning
        // started and false meaning stopped.
        CallOnClients(c => c.OnLiveStreamPublishStateChanged(isEnabled));
    }

    /// <summary>
    /// Notifies about changes to the liveStream publishable status.
    /// </summary>
    /// <param name="isPublishable">A value indicating whether data can be published to liveStream.</param>
    public void NotifyLiveStreamPublishableStatusChanged(bool isPublishable)
    {
        // The status service calls this only for the DetailsStatsData feed, so coverage changes on
        // other feeds never reach clients through it.
        CallOnClients(c => c.OnLiveStreamPublishableStatusChanged(isPublishable));
    }
}
