/*
 * Relays match read-model changes to SignalR hub clients. The constructor attaches one handler to
 * each change event the aggregator raises, and to the power supply status event when that provider
 * exists. Each handler turns its event arguments into a single client callback through the
 * inherited CallOnClients, passing along the event's fixture id and its correlation id as a
 * string. Power supply changes carry no fixture id, so they use the overload without one. Until
 * Dispose runs, the aggregator's event delegates hold references to this broadcaster.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications;
using QuadeTra.LiveStats.Utils.PowerManagement;
using Microsoft.AspNet.SignalR;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    public class MatchHubBroadcaster : HubBroadcaster<MatchHub, IMatchHubClient>, IDisposable
    {
        /// <summary>
        /// Kept so that Dispose unsubscribes from the same aggregator instance the constructor
        /// subscribed to.
        /// </summary>
        private readonly MatchReadModelAggregator aggregator;

        public MatchHubBroadcaster(GameManager gameManager, MatchReadModelAggregator aggregator) : base(gameManager)
        {
            this.aggregator = aggregator;

            // Handlers are attached before the constructor returns, so only events raised from
            // this point on are forwarded; changes raised earlier are not replayed here.
            aggregator.GameActionAdded += Aggregator_GameActionAdded;
            aggregator.GameActionUpdated += Aggregator_GameActionUpdated;
            aggregator.GameActionInserted += Aggregator_GameActionInserted;
            aggregator.GameActionRemoved += Aggregator_GameActionRemoved;
            aggregator.GameClockUpdated += Aggregator_GameClockUpdated;
            aggregator.ScoreBoardsUpdated += Aggregator_ScoreBoardsUpdated;
            aggregator.PlayersUpdated += Aggregator_PlayersUpdated;
            aggregator.ScheduledDateChanged += Aggregator_ScheduledDateChanged;
            aggregator.MatchStateChanged += Aggregator_MatchStateChanged;
            aggregator.GameMessageChanged += Aggregator_GameMessageChanged;
            aggregator.ShotMarkersForCurrentPeriodUpdated += Aggregator_ShotMarkersForCurrentPeriodUpdated;
            aggregator.AndOneSituationChanged += Aggregator_AndOneSituationChanged;
            aggregator.ScoreStatusChanged += Aggregator_ScoreStatusChanged;
            aggregator.SpectatorsCountChanged += Aggregator_SpectatorsCountChanged;
            aggregator.ContainersReorderRequest += Aggregator_ContainersReorderRequest;

            // The provider is optional; without it no power supply notifications are forwarded.
            // Dispose repeats this null check so that removal mirrors what was attached.
            if (aggregator.PowerSupplyStatusProvider != null)
            {
                aggregator.PowerSupplyStatusProvider.PowerSupplyStatusChanged += PowerSupplyStatusProvider_PowerSupplyStatusChanged;
            }
        }

        private void Aggregator_ScheduledDateChanged(object sender, MatchSheduledDateChangedEventArgs e)
        {
            // Each correlation id is turned into a string before it goes into the client payload;
            // the same holds for every handler below.
            CallOnClients(e.FixtureId, x => x.OnMatchScheduledDateChanged(e.CorrelationId.ToString(), e.ScheduledDate));
        }

        private void Aggregator_SpectatorsCountChanged(object sender, MatchSpectatorsCountChangedEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnMatchSpectatorsCountChanged(e.CorrelationId.ToString(), e.SpectatorsCount));
        }

        private void Aggregator_GameMessageChanged(object sender, GameMessageChangedEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnMatchMessageChanged(e.CorrelationId.ToString(), e.Message));
        }

        private void Aggregator_ScoreStatusChanged(object sender, ScoreStatusChangedEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnScoreStatusChanged(e.CorrelationId.ToString(), e.Status));
        }

        private void Aggregator_ShotMarkersForCurrentPeriodUpdated(
            object sender,
            CurentPeriodShotMarkersUpdatedEventArgs e)
        {
            CallOnClients(
                e.FixtureId,
                x => x.OnShotMarkersUpdated(e.CorrelationId.ToString(), e.Markers));
        }

        private void PowerSupplyStatusProvider_PowerSupplyStatusChanged(
            object sender,
            PowerSupplyStatusChangedEventArgs e)
        {
            // Power status is not tied to a fixture, so the overload without a fixture id is used.
            // The event args hold no correlation id, so a new Guid is created on each call, and
            // two power notifications never share one.
            CallOnClients(
                x => x.OnPowerSupplyChanged(Guid.NewGuid().ToString(), new PowerSupplyStatusViewModel(e.Status)));
        }

        private void Aggregator_MatchStateChanged(object sender, MatchStateChangedEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnMatchStateChanged(e.CorrelationId.ToString(), e.State));
        }

        private void Aggregator_PlayersUpdated(object sender, PlayersUpdatedEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnPlayersInformationUpdated(
                e.CorrelationId.ToString(), e.Team, e.UpdatedPlayers));
        }

        private void Aggregator_ScoreBoardsUpdated(object sender, ScoreBoardsUpdatedEventArgs e)
        {
            // Both teams' scoreboards go out together in one callback rather than as two separate
            // notifications.
            CallOnClients(e.FixtureId, x => x.OnScoreboardsUpdated(
                e.CorrelationId.ToString(), e.Team1Scoreboard, e.Team2Scoreboard));
        }

        private void Aggregator_GameClockUpdated(object sender, GameClockUpdatedEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnGameClockUpdated(e.CorrelationId.ToString(), e.Clock));
        }

        private void Aggregator_GameActionRemoved(object sender, ActionContainerRemovedEventArgs e)
        {
            // Only the removed container's Id is sent, not the container itself. The Id is read
            // from e.ActionContainer inside the lambda, so the container must be set on the event
            // args when the callback runs.
            CallOnClients(e.FixtureId,
                x => x.OnGameActionContainerRemoved(e.CorrelationId.ToString(), e.ActionContainer.Id));
        }

        private void Aggregator_GameActionInserted(object sender, ActionContainerInsertedEventArgs e)
        {
            // The position from the event is forwarded with the container, unlike
            // OnGameActionContainerAdded, which sends the container without any position.
            CallOnClients(e.FixtureId, x => x.OnGameActionContainerInserted(
                e.CorrelationId.ToString(), e.ActionContainer, e.Position));
        }

        private void Aggregator_GameActionUpdated(object sender, ActionContainerUpdatedEventArgs e)
        {
            CallOnClients(e.FixtureId,
                x => x.OnGameActionContainerUpdated(e.CorrelationId.ToString(), e.ActionContainer));
        }

        private void Aggregator_GameActionAdded(object sender, ActionContainerAddedEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnGameActionContainerAdded(
                e.CorrelationId.ToString(), e.ActionContainer));
        }

        private void Aggregator_AndOneSituationChanged(
            object sender,
            AndOneSituationChangedEventArgs e)
        {
            // The and-one model is forwarded exactly as it arrives in the event args.
            CallOnClients(e.FixtureId, x => x.OnAndOneSituationChanged(
                e.CorrelationId.ToString(), e.Model));
        }

        private void Aggregator_ContainersReorderRequest(object sender, ContainersReorderRequestEventArgs e)
        {
            CallOnClients(e.FixtureId, x => x.OnContainersReorderRequest(
                e.CorrelationId.ToString(),
                e.Model));
        }

        /// <summary>
        /// Removes every handler the constructor added. Without this, the aggregator's delegates
        /// keep this instance alive and it keeps forwarding events through CallOnClients. The power
        /// provider is read again here, so detaching that handler works only if the property still
        /// returns the provider that was subscribed to at construction.
        /// </summary>
        public void Dispose()
        {
            aggregator.GameActionAdded -= Aggregator_GameActionAdded;
            aggregator.GameActionUpdated -= Aggregator_GameActionUpdated;
            aggregator.GameActionInserted -= Aggregator_GameActionInserted;
            aggregator.GameActionRemoved -= Aggregator_GameActionRemoved;
            aggregator.GameClockUpdated -= Aggregator_GameClockUpdated;
            aggregator.ScoreBoardsUpdated -= Aggregator_ScoreBoardsUpdated;
            aggregator.PlayersUpdated -= Aggregator_PlayersUpdated;
            aggregator.ScheduledDateChanged -= Aggregator_ScheduledDateChanged;
            aggregator.MatchStateChanged -= Aggregator_MatchStateChanged;
            aggregator.GameMessageChanged -= Aggregator_GameMessageChanged;
            aggregator.ShotMarkersForCurrentPeriodUpdated -= Aggregator_ShotMarkersForCurrentPeriodUpdated;
            aggregator.AndOneSituationChanged -= Aggregator_AndOneSituationChanged;
            aggregator.ScoreStatusChanged -= Aggregator_ScoreStatusChanged;
            aggregator.SpectatorsCountChanged -= Aggregator_SpectatorsCountChanged;
            aggregator.ContainersReorderRequest -= Aggregator_ContainersReorderRequest;

            if (aggregator.PowerSupplyStatusProvider != null)
            {
                aggregator.PowerSupplyStatusProvider.PowerSupplyStatusChanged -= PowerSupplyStatusProvider_PowerSupplyStatusChanged;
            }
        }
    }
}
