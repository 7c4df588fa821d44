using System.Threading.Tasks;
using QuadeTra.LiveStats.Football.Hubs.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.Football.Hubs.InVenueFeed
{
    /// <summary>
    /// Callbacks to in-venue feed clients: listener and connection changes, and the full status.
    /// </summary>
    public interface IInVenueFeedHubClient
    {
        Task OnInVenueFeedListenerStarted(InVenueFeedListenerViewModel listener);
        Task OnInVenueFeedListenerStopped(InVenueFeedListenerViewModel listener);
        Task OnInVenueFeedClientConnected(InVenueFeedClientViewModel client);
        Task OnInVenueFeedClientDisconnected(InVenueFeedClientViewModel client);
        Task OnInVenueFeedClientSubscribed(InVenueFeedClientViewModel client);
        Task OnInVenueFeedStatusChanged(InVenueFeedStatusViewModel status);
    }
}
