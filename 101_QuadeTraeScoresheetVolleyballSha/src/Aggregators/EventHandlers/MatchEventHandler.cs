/*
 * Keeps a fixture's shared action log in step with the start, end and confirmation of a match, and
 * republishes each change as a .NET event. The constructor attaches this handler to the aggregator
 * as its MatchEvents. RegisterEvents must then be called so the aggregator's dispatcher routes the
 * three match events to the private HandleEvent overloads. Each overload fetches or creates the
 * fixture's action log value and updates its setup state. It then raises events that carry the
 * value's IsRebootstrapping flag, so replayed events are marked the same way as the state they
 * rebuild.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers
{
    /// <summary>
    /// Part of SharedActionAggregator responsible for handling events that related to the match.
    /// </summary>
    public class MatchEventHandler : IEventHandler, IMatchEvents
    {
        /// <summary>
        /// Shared aggregator that owns the event dispatcher, the per-fixture action log values and
        /// the other event groups this handler raises through.
        /// </summary>
        private readonly SharedActionAggregator _aggregator;

        public event EventHandler<MatchStartedEventArgs> MatchStarted;
        public event EventHandler<MatchEndedEventArgs> MatchEnded;
        public event EventHandler<BaseEventArgs> MatchFinalized;

        public MatchEventHandler(SharedActionAggregator aggregator)
        {
            _aggregator = aggregator;
            // Registering itself here lets other handlers reach these Raise methods and events
            // through the aggregator.
            _aggregator.MatchEvents = this;
        }

        /// <summary>
        /// Registers the events.
        /// </summary>
        public void RegisterEvents()
        {
            var dispatcher = _aggregator.EventDispatcher;
            // Each registration is bound to the private HandleEvent overload whose parameter type
            // matches the generic argument.
            dispatcher.Register<MatchStartedEvent>(this, HandleEvent);
            dispatcher.Register<MatchEndedEvent>(this, HandleEvent);
            dispatcher.Register<MatchConfirmedEvent>(this, HandleEvent);
        }
        
        public void RaiseMatchStarted(VolleyballEvent @event, bool isRebootstrapping)
        {
            var eventArgs = new MatchStartedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));

            // The null-conditional invoke makes raising a no-op when nobody has subscribed.
            MatchStarted?.Invoke(this, eventArgs);
        }

        public void RaiseMatchEnded(VolleyballEvent @event, bool isRebootstrapping)
        {
            var eventArgs = new MatchEndedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));

            MatchEnded?.Invoke(this, eventArgs);
        }

        public void RaiseMatchFinalized(VolleyballEvent @event, bool isRebootstrapping)
        {
            // Finalization passes the base event args directly, with no match-specific wrapper
            // type.
            var eventArgs = BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping);
            MatchFinalized?.Invoke(this, eventArgs);
        }

        private void HandleEvent(MatchStartedEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            
            actionLogValue.Setup.GameState = GameState.InProgress;
            // Start time comes from the event's UTC time, not the clock when it is handled, so
            // replaying gives the same value.
            actionLogValue.Setup.GameStartTime = @event.UtcEventTime;
            
            RaiseMatchStarted(@event, actionLogValue.IsRebootstrapping);
        }

        private void HandleEvent(MatchEndedEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            
            var action = new EndMatchAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber, @event.UtcEventTime, @event.Winner, @event.Reason, @event.MatchEndId);

            // Captured before the add, so the added-after notification can name the entry that
            // preceded the new end-match action; null when the log holds no game action yet.
            var oldLastAction = actionLogValue.ActionLog.GetLastGameActionOrDefault();

            actionLogValue.ActionLog.AddGameAction(action);

            actionLogValue.Setup.GameState = GameState.Finished;
            actionLogValue.Setup.GameEndTime = @event.UtcEventTime;
            // Only the set named by the event's GamesetNumber is closed, and it must already exist
            // in the Gamesets collection.
            actionLogValue.Gameset.Gamesets[@event.GamesetNumber].State = GamesetState.Ended;

            // The game-action notification is raised before MatchEnded.
            _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event, actionLogValue.IsRebootstrapping, oldLastAction?.Id, action);
            RaiseMatchEnded(@event, actionLogValue.IsRebootstrapping);
        }

        private void HandleEvent(MatchConfirmedEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // Looks up the end-match action by the event's AggregateId, which is the id the
            // MatchEndedEvent handler gave it, and stamps the confirmation time on it.
            var action = actionLogValue.ActionLog.UpdateGameAction<EndMatchAction>(@event.AggregateId, subAction =>
            {
                subAction.MatchConfirmEndTime = @event.UtcEventTime;
            });

            actionLogValue.Setup.GameEndConfirmTime = @event.UtcEventTime;
            actionLogValue.Setup.IsMatchFinalized = true;
            // Confirmation moves the state from Finished to Finalized and sets IsMatchFinalized
            // and GameEndConfirmTime together.
            actionLogValue.Setup.GameState = GameState.Finalized;

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, action);
            RaiseMatchFinalized(@event, actionLogValue.IsRebootstrapping);
        }
    }
}
