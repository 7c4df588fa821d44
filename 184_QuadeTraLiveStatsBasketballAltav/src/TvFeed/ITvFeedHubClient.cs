/*
 * Client callbacks for TV feed events: listener start and stop, client connect, disconnect and
 * subscribe, and feed status changes.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed
{
    public interface ITvFeedHubClient
    {
        void OnTvFeedListenerStarted(TvFeedListenerViewModel listenerViewModel);
        void OnTvFeedListenerStopped(TvFeedListenerViewModel listenerViewModel);
        void OnTvFeedClientConnected(TvFeedClientViewModel clientViewModel);
        void OnTvFeedClientDisconnected(TvFeedClientViewModel clientViewModel);
        void OnTvFeedClientSubscribed(TvFeedClientViewModel clientViewModel);
        /// <summary>
        /// Status changes carry a TvFeedStatusViewModel rather than a listener or client model.
        /// </summary>
        void OnTvFeedStatusChanged(TvFeedStatusViewModel feedStatusViewModel);
    }
}
