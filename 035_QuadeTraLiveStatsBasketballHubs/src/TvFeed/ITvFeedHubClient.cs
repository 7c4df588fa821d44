/*
 * Asynchronous client callbacks for a TV feed listener starting or stopping, a feed client
 * connecting, disconnecting or subscribing, and feed status changes.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.TvFeed
{
    public interface ITvFeedHubClient
    {
        Task OnTvFeedListenerStarted(TvFeedListenerViewModel listenerViewModel);

        Task OnTvFeedListenerStopped(TvFeedListenerViewModel listenerViewModel);

        Task OnTvFeedClientConnected(TvFeedClientViewModel clientViewModel);

        Task OnTvFeedClientDisconnected(TvFeedClientViewModel clientViewModel);

        Task OnTvFeedClientSubscribed(TvFeedClientViewModel clientViewModel);

        Task OnTvFeedStatusChanged(TvFeedStatusViewModel feedStatusViewModel);
    }
}
