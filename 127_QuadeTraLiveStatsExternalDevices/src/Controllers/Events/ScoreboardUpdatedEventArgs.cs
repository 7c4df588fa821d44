/*
 * Pairs a fixture ID with a scoreboard model for ScoreboardUpdated handlers.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    /// <summary>
    /// T is bound to ScoreboardModelBase, like the reader, controller and activator interfaces that
    /// raise or produce it.
    /// </summary>
    public sealed class ScoreboardUpdatedEventArgs<T> : EventArgs where T : ScoreboardModelBase
    {
        public string FixtureId { get; }
        public T Scoreboard { get; }

        public ScoreboardUpdatedEventArgs(string fixtureId, T scoreboard)
        {
            FixtureId = fixtureId;
            Scoreboard = scoreboard;
        }
    }
}
