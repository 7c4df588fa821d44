using System;
using System.Threading;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Output
{
    /// <summary>
    /// For ZalviMexScoreboardReader, Start throws when the first connection fails. Later failures
    /// are reported only through Disconnected.
    /// </summary>
    public interface IScoreboardReader<TModel> where TModel: ScoreboardModelBase
    {
        event EventHandler<EventArgs> Connected;
        event EventHandler<EventArgs> Disconnected;
        event EventHandler<ScoreboardUpdatedEventArgs<TModel>> ScoreboardUpdated;
        void Start(CancellationToken token);
    }
}
