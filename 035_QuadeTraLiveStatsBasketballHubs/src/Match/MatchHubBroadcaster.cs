/*
 * Relays change notifications from a match read-model aggregator to the clients of the match
 * SignalR hub. The constructor attaches one private handler to each aggregator event, and to the
 * power-supply provider when there is one. Each handler turns its event into one IMatchHubClient
 * call made through the base class's CallOnClients, and most pass the event's correlation id as a
 * string first. Dispose detaches the same handlers from the instance stored in _aggregator.
 * NotifyTeamSideUpdated is the only push that callers start directly rather than through an event.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    /// <summary>
    /// Implements IDisposable because every subscription made in the constructor lets the
    /// aggregator keep this broadcaster reachable and keep calling it until Dispose removes them.
    /// </summary>
    public sealed class MatchHubBroadcaster : HubBroadcaster<MatchHub, IMatchHubClient>, IMatchClientNotifier, IDisposable
    {
        /// <summary>
        /// Stored only so that Dispose can unsubscribe from the same aggregator instance the
        /// constructor subscribed to.
        /// </summary>
        private readonly MatchReadModelAggregator _aggregator;
        /// <summary>
        /// The aggregator must be non-null, since its events are used without a check; the only
        /// optional dependency is PowerSupplyStatusProvider.
        /// </summary>
        public MatchHubBroadcaster(IHubContext<MatchHub, IMatchHubClient> context, MatchReadModelAggregator aggregator)
            : base(context)
        {
            _aggregator = aggregator;
            // These five events describe changes to the list of action containers: add, single
            // update, batch update, insert at a position and removal.
            aggregator.GameActionAdded += Aggregator_GameActionAdded;
            aggregator.GameActionUpdated += Aggregator_GameActionUpdated;
            aggregator.GameActionsUpdated += Aggregator_GameActionsUpdated;
            aggregator.GameActionInserted += Aggregator_GameActionInserted;
            aggregator.GameActionRemoved += Aggregator_GameActionRemoved;

            // The remaining aggregator events carry match-level state such as the clock,
            // scoreboards, rosters, configuration and fouls, each mapped to its own client method.
            aggregator.GameClockUpdated += Aggregator_GameClockUpdated;
            aggregator.ScoreBoardsUpdated += Aggregator_ScoreBoardsUpdated;
            aggregator.PlayersUpdated += Aggregator_PlayersUpdated;
            aggregator.TeamMembersUpdated += Aggregator_TeamMembersUpdated;
            aggregator.ScheduledDateChanged += Aggregator_ScheduledDateChanged;
            aggregator.MatchStateChanged += Aggregator_MatchStateChanged;
            aggregator.GameMessageChanged += Aggregator_GameMessageChanged;
            aggregator.ShotMarkersForCurrentPeriodUpdated += Aggregator_ShotMarkersForCurrentPeriodUpdated;
            aggregator.AndOneSituationChanged += Aggregator_AndOneSituationChanged;
            aggregator.ScoreStatusChanged += Aggregator_ScoreStatusChanged;
            aggregator.SpectatorsCountChanged += Aggregator_SpectatorsCountChanged;
            aggregator.ContainersReorderRequest += Aggregator_ContainersReorderRequest;
            aggregator.MatchConfigurationsUpdated += Aggregator_MatchConfigurationsUpdated;
            aggregator.CommentsUpdated += Aggregator_CommentsUpdated;
            aggregator.LastFoulBeforeBonusReached += Aggregator_LastFoulBeforeBonusReached;
            aggregator.PeriodShootingDirectionsUpdated += Aggregator_PeriodShootingDirectionsUpdated;
            aggregator.FoulEdited += Aggregator_FoulEdited;

            // The provider may be absent, so power-supply changes are forwarded only when one
            // exists at construction time; Dispose repeats the same check before detaching.
            if (aggregator.PowerSupplyStatusProvider != null)
            {
                aggregator.PowerSupplyStatusProvider.PowerSupplyStatusChanged += PowerSupplyStatusProvider_PowerSupplyStatusChanged;
            }
        }

        /// <summary>
        /// Part of IMatchClientNotifier, so it is invoked directly by code holding the notifier
        /// rather than being raised by the aggregator.
        /// </summary>
        public void NotifyTeamSideUpdated(string fixtureId, Guid correlationId, TeamSideViewModel teamSideViewModel)
        {
            // Guid.ToString() with no format yields the 36-character hyphenated form, which is the
            // same form every handler below sends as the correlation id.
            CallOnClients(client => client.OnTeamSideUpdated(correlationId.ToString(), teamSideViewModel));
        }

        private void Aggregator_ScheduledDateChanged(object? sender, MatchSheduledDateChangedEventArgs e)
        {
            // Forwards only the new scheduled date; clients receive the value, not a diff against
            // the old one.
            CallOnClients(client => client.OnMatchScheduledDateChanged(e.CorrelationId.ToString(), e.ScheduledDate));
        }

        private void Aggregator_SpectatorsCountChanged(object? sender, MatchSpectatorsCountChangedEventArgs e)
        {
            CallOnClients(client => client.OnMatchSpectatorsCountChanged(e.CorrelationId.ToString(), e.SpectatorsCount));
        }

        private void Aggregator_GameMessageChanged(object? sender, GameMessageChangedEventArgs e)
        {
            CallOnClients(client => client.OnMatchMessageChanged(e.CorrelationId.ToString(), e.Message));
        }

        private void Aggregator_ScoreStatusChanged(object? sender, ScoreStatusChangedEventArgs e)
        {
            CallOnClients(client => client.OnScoreStatusChanged(e.CorrelationId.ToString(), e.Status));
        }

        private void Aggregator_ShotMarkersForCurrentPeriodUpdated(object? sender, CurentPeriodShotMarkersUpdatedEventArgs e)
        {
            CallOnClients(client => client.OnShotMarkersUpdated(e.CorrelationId.ToString(), e.Markers));
        }

        /// <summary>
        /// The power-supply event args carry no correlation id, so this handler is the one place
        /// that does not reuse an id from the event.
        /// </summary>
        private void PowerSupplyStatusProvider_PowerSupplyStatusChanged(object? sender, Utils.PowerManagement.PowerSupplyStatusChangedEventArgs e)
        {
            // A fresh Guid is generated per notification, so each power-status message gets a
            // distinct id that matches no earlier request; the raw status is wrapped in a view
            // model before sending.
            CallOnClients(client => client.OnPowerSupplyChanged(Guid.NewGuid().ToString(), new PowerSupplyStatusViewModel(e.Status)));
        }

        private void Aggregator_MatchStateChanged(object? sender, MatchStateChangedEventArgs e)
        {
            CallOnClients(client => client.OnMatchStateChanged(e.CorrelationId.ToString(), e.State));
        }

        private void Aggregator_PlayersUpdated(object? sender, PlayersUpdatedEventArgs e)
        {
            // Sends the team together with the updated players so clients can tell which side's
            // roster the list belongs to.
            CallOnClients(client => client.OnPlayersInformationUpdated(e.CorrelationId.ToString(), e.Team, e.UpdatedPlayers));
        }

        private void Aggregator_TeamMembersUpdated(object? sender, TeamMembersUpdatedEventArgs e)
        {
            CallOnClients(client => client.OnTeamMembersInformationUpdated(e.CorrelationId.ToString(), e.Team, e.UpdatedMembers));
        }

        private void Aggregator_ScoreBoardsUpdated(object? sender, ScoreBoardsUpdatedEventArgs e)
        {
            // Both teams' scoreboards travel in one call, so clients refresh the two together
            // rather than one at a time.
            CallOnClients(client => client.OnScoreboardsUpdated(e.CorrelationId.ToString(), e.Team1Scoreboard, e.Team2Scoreboard));
        }

        private void Aggregator_GameClockUpdated(object? sender, GameClockUpdatedEventArgs e)
        {
            CallOnClients(client => client.OnGameClockUpdated(e.CorrelationId.ToString(), e.Clock));
        }

        private void Aggregator_GameActionRemoved(object? sender, ActionContainerRemovedEventArgs e)
        {
            // Only the removed container's Id is sent, which is enough for clients to drop it; the
            // rest of the container is not transmitted.
            CallOnClients(client => client.OnGameActionContainerRemoved(e.CorrelationId.ToString(), e.ActionContainer.Id));
        }

        private void Aggregator_GameActionInserted(object? sender, ActionContainerInsertedEventArgs e)
        {
            // Position is sent with the container so clients can place it in their list instead of
            // appending it, unlike the added case below.
            CallOnClients(client => client.OnGameActionContainerInserted(e.CorrelationId.ToString(), e.ActionContainer, e.Position));
        }

        private void Aggregator_GameActionUpdated(object? sender, ActionContainerUpdatedEventArgs e)
        {
            CallOnClients(client => client.OnGameActionContainerUpdated(e.CorrelationId.ToString(), e.ActionContainer));
        }

        private void Aggregator_GameActionsUpdated(object? sender, ActionContainersUpdatedEventArgs e)
        {
            // Carries a whole set of containers in one message, where the single-update handler
            // above sends one container.
            CallOnClients(client => client.OnGameActionContainersUpdated(e.CorrelationId.ToString(), e.ActionContainers));
        }

        private void Aggregator_GameActionAdded(object? sender, ActionContainerAddedEventArgs e)
        {
            // An added container is sent without a position, unlike the insert handler above,
            // which places it at e.Position.
            CallOnClients(client => client.OnGameActionContainerAdded(e.CorrelationId.ToString(), e.ActionContainer));
        }

        private void Aggregator_AndOneSituationChanged(object? sender, AndOneSituationChangedEventArgs e)
        {
            CallOnClients(client => client.OnAndOneSituationChanged(e.CorrelationId.ToString(), e.Model));
        }

        private void Aggregator_ContainersReorderRequest(object? sender, ContainersReorderRequestEventArgs e)
        {
            // Forwards the reorder model so clients can rearrange containers they already hold
            // without receiving them again.
            CallOnClients(client => client.OnContainersReorderRequest(e.CorrelationId.ToString(), e.Model));
        }

        private void Aggregator_MatchConfigurationsUpdated(object? sender, MatchConfigurationUpdatedArgs e)
        {
            CallOnClients(client => client.OnMatchConfigurationUpdated(e.CorrelationId.ToString(), e.Model));
        }

        private void Aggregator_CommentsUpdated(object? sender, CommentsUpdatedArgs e)
        {
            CallOnClients(client => client.OnCommentsUpdated(e.CorrelationId.ToString(), e.Comments));
        }

        private void Aggregator_LastFoulBeforeBonusReached(object? sender, LastFoulBeforeBonusReachedArgs e)
        {
            // Only the team is sent; clients learn which side has reached the last foul before the
            // bonus.
            CallOnClients(client => client.OnLastFoulBeforeBonusReached(e.CorrelationId.ToString(), e.Team));
        }

        private void Aggregator_PeriodShootingDirectionsUpdated(object? sender, PeriodShootingDirectionsUpdatedArgs e)
        {
            CallOnClients(client => client.OnPeriodShootingDirectionsUpdated(e.CorrelationId.ToString(), e.ShootingDirections));
        }

        private void Aggregator_FoulEdited(object? sender, FoulEditedEventArgs e)
        {
            // Sends the foul id, the id of the container holding it and the free-throw suggestion,
            // so clients can find and update the foul within its container.
            CallOnClients(client => client.OnFoulEdited(e.CorrelationId.ToString(), e.FoulId, e.ContainerId, e.FreeThrowSuggestion));
        }

        ///<inheritdoc/>
        public void Dispose()
        {
            // Each removal must name the same method group that was added in the constructor; a
            // handler left out here stays attached, and this object keeps receiving and
            // broadcasting after disposal. Removing a handler that is not attached does nothing,
            // so a second Dispose call has no further effect.
            _aggregator.GameActionAdded -= Aggregator_GameActionAdded;
            _aggregator.GameActionUpdated -= Aggregator_GameActionUpdated;
            _aggregator.GameActionsUpdated -= Aggregator_GameActionsUpdated;
            _aggregator.GameActionInserted -= Aggregator_GameActionInserted;
            _aggregator.GameActionRemoved -= Aggregator_GameActionRemoved;

            _aggregator.GameClockUpdated -= Aggregator_GameClockUpdated;
            _aggregator.ScoreBoardsUpdated -= Aggregator_ScoreBoardsUpdated;
            _aggregator.PlayersUpdated -= Aggregator_PlayersUpdated;
            _aggregator.TeamMembersUpdated -= Aggregator_TeamMembersUpdated;
            _aggregator.ScheduledDateChanged -= Aggregator_ScheduledDateChanged;
            _aggregator.MatchStateChanged -= Aggregator_MatchStateChanged;
            _aggregator.GameMessageChanged -= Aggregator_GameMessageChanged;
            _aggregator.ShotMarkersForCurrentPeriodUpdated -= Aggregator_ShotMarkersForCurrentPeriodUpdated;
            _aggregator.AndOneSituationChanged -= Aggregator_AndOneSituationChanged;
            _aggregator.ScoreStatusChanged -= Aggregator_ScoreStatusChanged;
            _aggregator.SpectatorsCountChanged -= Aggregator_SpectatorsCountChanged;
            _aggregator.ContainersReorderRequest -= Aggregator_ContainersReorderRequest;
            _aggregator.MatchConfigurationsUpdated -= Aggregator_MatchConfigurationsUpdated;
            _aggregator.CommentsUpdated -= Aggregator_CommentsUpdated;
            _aggregator.LastFoulBeforeBonusReached -= Aggregator_LastFoulBeforeBonusReached;
            _aggregator.PeriodShootingDirectionsUpdated -= Aggregator_PeriodShootingDirectionsUpdated;
            _aggregator.FoulEdited -= Aggregator_FoulEdited;

            // Mirrors the constructor's null check; if the provider is null here, nothing was
            // subscribed to it and there is nothing to detach.
            if (_aggregator.PowerSupplyStatusProvider != null)
            {
                _aggregator.PowerSupplyStatusProvider.PowerSupplyStatusChanged -= PowerSupplyStatusProvider_PowerSupplyStatusChanged;
            }
        }
    }
}
