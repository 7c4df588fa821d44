using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    /// <summary>
    /// Disposable because a live link must be released; DisconnectingReason includes Disposed for
    /// that path.
    /// </summary>
    public interface IScoreboardInterfaceReader<T> : IDisposable where T : ScoreboardModelBase
    {
        /// <summary>
        /// Event that's raised when data is changed.
        /// </summary>
        public event EventHandler<Events.ScoreboardUpdatedEventArgs<T>> ScoreboardUpdated;

        /// <summary>
        /// Event that indicates the connection status was changed.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        /// <summary>
        /// Event that's raised when Scoreboard is disconnecting (including informing the reason for the disconnection).
        /// </summary>
        public event EventHandler<DisconnectingEventArgs> Disconnecting;

        /// <summary>
        /// Disconnects from the Scoreboard.
        /// </summary>
        void Disconnect(DisconnectingReason reason);

        /// <summary>
        /// Current connection status to ZalviMex.
        /// </summary>
        ConnectionStatus ConnectionStatus { get; }
    }
}
