using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output
{
    /// <summary>
    /// Low-level source of scoreboard data that the interface controller wraps and turns into
    /// connection status and events.
    /// </summary>
    public interface IScoreboardReader<TModel> where TModel : ScoreboardModelBase
    {
        /// <summary>
        /// Event that's raised when the Scoreboard Reader is connected.
        /// </summary>
        public event EventHandler<EventArgs> Connected;

        /// <summary>
        /// Event that's raised when the Scoreboard Reader is disconnected.
        /// </summary>
        public event EventHandler<EventArgs> Disconnected;

        /// <summary>
        /// Event that's raised when the scoreboard data updates.
        /// </summary>
        public event EventHandler<ScoreboardUpdatedEventArgs<TModel>> ScoreboardUpdated;

        /// <summary>
        /// Starts the scoreboard reading.
        /// </summary>
        /// <param name="token">A cancellation token for the connection process.</param>
        Task Start(CancellationToken token);
    }
}
