/*
 * Forwards scoreboard read-model changes to clients of the hub. The constructor subscribes to the
 * aggregator's StateChanged event, and each change is sent for the event's fixture only when the
 * controller allows it. Dispose detaches the handler.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    public class ScoreboardHubBroadcaster : HubBroadcaster<ScoreboardHub, IScoreboardHubClient>, IDisposable
    {
        private readonly ScoreboardReadModelAggregator scoreboardReadModelAggregator;
        private readonly IScoreboardController scoreboardController;

        public ScoreboardHubBroadcaster(
            GameManager gameManager,
            ScoreboardReadModelAggregator scoreboardReadModelAggregator,
            IScoreboardController scoreboardController)
            : base(gameManager)
        {
            this.scoreboardReadModelAggregator = scoreboardReadModelAggregator;
            this.scoreboardController = scoreboardController;
            // The aggregator's event holds a reference to this broadcaster until Dispose removes
            // the handler.
            scoreboardReadModelAggregator.StateChanged += ScoreboardReadModelAggregator_StateChanged;
        }

        private void ScoreboardReadModelAggregator_StateChanged(object sender, Aggregation.ReadModelChangedEventArgs<ScoreboardValue> e)
        {
            // Sends nothing unless showing is allowed and at least one scoreboard differs from the
            // default ScoreboardPage value, so an empty list also blocks the update.
            if (scoreboardController.CanShowScoreboard && scoreboardController.GetScoreboards().Any(s => s != default(ScoreboardPage)))
            { 
                CallOnClients(e.FixtureId, client => client.OnScoreboardUpdated(e.FixtureId, e.ReadModel.Scoreboard));
            }
        }

        public void Dispose()
        {
            // Removes the handler added in the constructor, so later changes no longer reach this
            // broadcaster.
            scoreboardReadModelAggregator.StateChanged -= ScoreboardReadModelAggregator_StateChanged;
        }
    }
}
