/*
 * Pushes game-setup read-model changes and pre-match test status changes to the hub clients of the
 * affected fixture. The constructor subscribes to both sources' events, each handler forwards to
 * CallOnClients keyed by the event's fixture id, and Dispose detaches the same handlers.
 */
using System;

using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.DataWarehouse;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    public class GameSetupHubBroadcaster : HubBroadcaster<GameSetupHub, IGameSetupHubClient>, IDisposable
    {
        private readonly IReadModelAggregator<ViewModelAggregatedValueWrapper<GameSetupViewModel>> aggregator;
        private readonly IPreMatchTestsRunner preMatchTestsRunner;

        public GameSetupHubBroadcaster(
            GameManager gameManager,
            IReadModelAggregator<ViewModelAggregatedValueWrapper<GameSetupViewModel>> aggregator,
            IPreMatchTestsRunner preMatchTestsRunner) : base(gameManager)
        {
            this.aggregator = aggregator;
            this.preMatchTestsRunner = preMatchTestsRunner;
            // Subscribing here means both sources hold a reference to this broadcaster until
            // Dispose runs.
            aggregator.StateChanged += HandleStateChanged;
            preMatchTestsRunner.TestsStateChanged += PreMatchTestsRunnerOnTestsStateChanged;
        }

        private void PreMatchTestsRunnerOnTestsStateChanged(object sender, PreMatchTestsStatusUpdatedEventArgs e)
        {
            CallOnClients(e.FixtureId, client => client.OnPreMatchTestsUpdated(e.FixtureId, e.Tests));
        }

        private void HandleStateChanged(
            object sender,
            ReadModelChangedEventArgs<ViewModelAggregatedValueWrapper<GameSetupViewModel>> e)
        {
            // Clients get the correlation id as a string and the unwrapped view model, not the
            // aggregation wrapper.
            CallOnClients(e.FixtureId, client => client.OnGameSetupRefreshed(e.CorrelationId.ToString(), e.ReadModel.ViewModel));
        }

        /// <summary>
        /// Without this call the aggregator and runner keep invoking these handlers and keep this
        /// instance alive.
        /// </summary>
        public void Dispose()
        {
            aggregator.StateChanged -= HandleStateChanged;
            preMatchTestsRunner.TestsStateChanged -= PreMatchTestsRunnerOnTestsStateChanged;
        }
    }
}
