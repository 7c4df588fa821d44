/*
 * Relays game change notifications from the UI aggregation layer to the game hub's clients through
 * the base class's CallOnClients. A game opening goes straight out with only its correlation id.
 * Every other change passes through NotifyClients, which needs a context, drops the update while
 * the game is rebootstrapping, and otherwise hands the lambda on to be sent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Games
{
    /// <summary>
    /// Bridges the game changes notifier to every connected client of the game hub; each event
    /// carries the correlation and fixture ids from the notifier context.
    /// </summary>
    public class GameHubBroadcaster : HubBroadcaster<GameHub, IGameHubClient>, IGameChangesNotifier
    {
        /// <summary>
        /// The hub context goes to the base class, which holds it for CallOnClients.
        /// </summary>
        public GameHubBroadcaster(IHubContext<GameHub, IGameHubClient> context)
            : base(context)
        {
        }

        public void NotifyGameOpened(Guid correlationId, Game game)
        {
            // Skips NotifyClients, so an opened game is sent even with no context or during
            // rebootstrapping, and carries no fixture id.
            CallOnClients(c => c.OnGameOpened(correlationId, game));
        }

        public void NotifyGameDetailsUpdated(NotifierContext context, GameDetails gameDetails)
        {
            // The lambda is only handed to CallOnClients after NotifyClients' checks pass, so a
            // dropped update never reaches any client.
            NotifyClients(context, c => c.OnGameDetailsUpdated(context.CorrelationId, context.FixtureId, gameDetails));
        }

        public void NotifyRulesetUpdated(NotifierContext context, Ruleset ruleset)
        {
            NotifyClients(context, c => c.OnRulesetUpdated(context.CorrelationId, context.FixtureId, ruleset));
        }

        public void NotifyTeamDetailsUpdated(NotifierContext context, Team teamOne, Team teamTwo)
        {
            NotifyClients(context, c => c.OnTeamDetailsUpdated(context.CorrelationId, context.FixtureId, teamOne, teamTwo));
        }

        public void NotifyPlayersDetailsUpdated(NotifierContext context, Player[] playersOne, Player[] playersTwo)
        {
            // The first array is sent as team one's players and the second as team two's, in
            // parameter order; the prematch update below follows the same order.
            NotifyClients(context, c => c.OnPlayersDetailsUpdated(context.CorrelationId, context.FixtureId, playersOne, playersTwo));
        }

        public void NotifyOfficialsUpdated(NotifierContext context, List<Official> officials)
        {
            NotifyClients(context, c => c.OnOfficialsUpdated(context.CorrelationId, context.FixtureId, officials));
        }

        public void NotifyGameStateChanged(NotifierContext context, GameState gameState)
        {
            NotifyClients(context, c => c.OnGameStateChanged(context.CorrelationId, context.FixtureId, gameState));
        }

        public void NotifyPrematchPlayersUpdated(NotifierContext context, Player[] teamOnePlayers, Player[] teamTwoPlayers)
        {
            NotifyClients(context, c => c.OnPrematchPlayersUpdated(context.CorrelationId, context.FixtureId, teamOnePlayers, teamTwoPlayers));
        }

        /// <summary>
        /// A missing context throws; while the game is rebootstrapping, updates are dropped.
        /// </summary>
        private void NotifyClients(NotifierContext context, Func<IGameHubClient, Task> notification)
        {
            if (context == null)
            {
                throw new InvalidOperationException("Event context must be set prior to publishing notifications to UI.");
            }

            // Tested after the null check, so a null context throws even in cases where the update
            // would have been dropped anyway.
            if (context.IsRebootstrapping)
            {
                return;
            }

            CallOnClients(notification);
        }
    }
}
