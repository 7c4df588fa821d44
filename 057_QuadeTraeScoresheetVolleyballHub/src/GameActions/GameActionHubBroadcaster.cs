/*
 * Turns game-action notifications from the game logic into calls on GameActionHub clients. Each
 * public method builds one client callback carrying the context's CorrelationId and FixtureId and
 * hands it to NotifyClients. NotifyClients rejects a missing context and drops the notification
 * while the context reports re-bootstrapping. The methods cover game actions (added after another,
 * updated singly or in bulk, deleted), game set end, scoreboard, interruption, score reliability
 * and game notes.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.GameActions
{
    public class GameActionHubBroadcaster : HubBroadcaster<GameActionHub, IGameActionHubClient>,
        IGameActionNotifier
    {
        public GameActionHubBroadcaster(IHubContext<GameActionHub, IGameActionHubClient> context)
            : base(context)
        {
        }

        /// <summary>
        /// afterId is passed through unchanged, null included.
        /// </summary>
        public void NotifyGameActionAddedAfter(NotifierContext context, Guid? afterId, GameAction gameAction)
        {
            NotifyClients(context, c => c.OnGameActionAddedAfter(context.CorrelationId, context.FixtureId, afterId, gameAction));
        }

        public void NotifyGameActionUpdated(NotifierContext context, GameAction gameAction)
        {
            NotifyClients(context, c => c.OnGameActionUpdated(context.CorrelationId, context.FixtureId, gameAction));
        }

        public void NotifyGameActionsUpdated(NotifierContext context, GameAction[] gameActions)
        {
            NotifyClients(context, c => c.OnGameActionsUpdated(context.CorrelationId, context.FixtureId, gameActions));
        }

        public void NotifyGameActionDeleted(NotifierContext context, GameAction gameAction)
        {
            NotifyClients(context, c => c.OnGameActionDeleted(context.CorrelationId, context.FixtureId, gameAction));
        }

        public void NotifyGamesetEnded(NotifierContext context)
        {
            NotifyClients(context, c => c.OnGamesetEnded(context.CorrelationId, context.FixtureId));
        }

        public void NotifyScoreboardChanged(NotifierContext context, Scoreboard scoreboard)
        {
            NotifyClients(context, c => c.OnScoreboardChanged(context.CorrelationId, context.FixtureId, scoreboard));
        }

        public void NotifyGameInterrupted(NotifierContext context, InterruptionType? interruptionType)
        {
            NotifyClients(context, c => c.OnGameInterrupted(context.CorrelationId, context.FixtureId, interruptionType));
        }

        public void NotifyScoreReliabilityChanged(NotifierContext context, ScoreReliabilityType scoreReliabilityType)
        {
            NotifyClients(context, c => c.OnScoreReliabilityChanged(context.CorrelationId, context.FixtureId, scoreReliabilityType));
        }

        public void NotifyGameNoteAdded(NotifierContext context, GameNote gameNote)
        {
            NotifyClients(context, c => c.OnGameNoteAdded(context.CorrelationId, context.FixtureId, gameNote));
        }

        public void NotifyGameNoteUpdated(NotifierContext context, GameNote gameNote)
        {
            NotifyClients(context, c => c.OnGameNoteUpdated(context.CorrelationId, context.FixtureId, gameNote));
        }

        public void NotifyGameNoteDeleted(NotifierContext context, Guid id)
        {
            NotifyClients(context, c => c.OnGameNoteDeleted(context.CorrelationId, context.FixtureId, id));
        }

        /// <summary>
        /// Every notification in this class passes through this gate. A null context throws
        /// InvalidOperationException, and while re-bootstrapping is in progress nothing is sent.
        /// </summary>
        private void NotifyClients(NotifierContext context, Func<IGameActionHubClient, Task> notification)
        {
            if (context == null)
            {
                throw new InvalidOperationException(
                    $"Event context must be set prior to publishing notifications to UI.");
            }

            // The check is made on each call, so notifications raised during re-bootstrapping are
            // dropped, not queued for later.
            if (context.IsRebootstrapping)
            {
                return; // do not notify, since its rebootstrapping is in-progress
            }

            CallOnClients(notification);
        }
    }
}
