using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    /// <summary>
    /// Callbacks to re-streaming clients; each message is already prefixed with its fixture.
    /// </summary>
    public interface IReStreamingHubClient
    {
        Task OnReStreamStarted(string message);
        Task OnReStreamFinished(string message);
        Task OnGameStreamStarted(string fixtureId, string message);
        Task OnGameStreamFinished(string fixtureId, string message);
        Task OnGameStreamFailed(string fixtureId, string message);
        Task OnGameStreamChecksFailed(string fixtureId, string message);
        Task OnGameReStreamStatusUpdated(string fixtureId, string message);
    }
}
