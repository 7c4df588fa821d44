/*
 * Part of an aggregator that keeps an ordered log of game actions for each fixture. This part
 * applies shootout events and game-end events to that fixture's ActionLogValue and exposes read
 * queries over the same value. Most handlers follow one order: fetch the fixture's value, insert
 * or change one action, raise ActionAddedAfter or ActionUpdated, then call HandleFlaggedAction.
 * RulesetUpdatedEvent and GameFinalizedEvent break this order. The first raises nothing; the
 * second skips the flag step. CreateAggregatedValue supplies the empty value that
 * GetOrCreateAggregatedValue uses for a fixture id.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Shootouts;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        #region EventHandling

        /// <summary>
        /// Changes only IsScoreConfirmed on the existing shootout action. HandleFlaggedAction runs
        /// after the update notification, so it sees the changed action.
        /// </summary>
        private void HandleEvent(ShootoutScoreConfirmedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var shootoutAction = actionLog.UpdateGameAction<ShootoutAction>(@event.AggregateId, a => { a.IsScoreConfirmed = @event.IsScoreConfirmed; });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shootoutAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(ShootoutStartedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);
            // The period fields come from the period looked up by the event's PeriodId, and
            // NextActionNumber gives the new action its number. InsertGameAction places the action
            // according to ActionRelativePosition and returns, through previousActionId, the id of
            // the action it follows.
            var shootoutAction = actionLog.InsertGameAction(@event.ActionRelativePosition, new ShootoutAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, actionLog.NextActionNumber), out var previousActionId);
            // Passes isInserted false, which separates a shootout started live from one added by
            // ShootoutInsertedEvent, which passes true.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, shootoutAction, @event.UtcEventTime, false);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(ShootoutTypeSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var shootoutAction = actionLog.UpdateGameAction<ShootoutAction>(@event.AggregateId, a => { a.ShootoutType = @event.ShootoutType; });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shootoutAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(ShootoutShotPlayerSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var shootoutAction = actionLog.GetGameAction<ShootoutAction>(@event.AggregateId);
            // ElementAtOrDefault returns null when the index is past the end of the list, so a
            // player can arrive for a round that does not exist yet. For example, with two rounds
            // and index 2, the lookup gives null and the Insert below appends a third round at
            // index 2.
            var round = shootoutAction.ShootoutRounds.ElementAtOrDefault(@event.ShootoutRoundIndex);
            if (round == null)
            {
                // If the slot at this index holds null rather than being past the end, Insert
                // pushes that null one place right instead of replacing it. The round removal
                // handler later drops such nulls.
                shootoutAction.ShootoutRounds.Insert(@event.ShootoutRoundIndex, new ShootoutRound());
                round = shootoutAction.ShootoutRounds[@event.ShootoutRoundIndex];
            }

            // Any team id other than TeamOne is treated as team two.
            if (@event.TeamId == TeamId.TeamOne)
            {
                round.TeamOnePlayerId = @event.PlayerId;
            }
            else
            {
                round.TeamTwoPlayerId = @event.PlayerId;
            }

            // Stores the round back in the same slot before the update is raised, so the raised
            // action carries the round with its new player.
            shootoutAction.ShootoutRounds[@event.ShootoutRoundIndex] = round;
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shootoutAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Mirrors the player handler but sets the shot outcome. Either handler can create a round,
        /// so a round may exist with only a player or only an outcome for a side.
        /// </summary>
        private void HandleEvent(ShootoutShotOutcomeSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var shootoutAction = actionLog.GetGameAction<ShootoutAction>(@event.AggregateId);
            var round = shootoutAction.ShootoutRounds.ElementAtOrDefault(@event.ShootoutRoundIndex);
            if (round == null)
            {
                shootoutAction.ShootoutRounds.Insert(@event.ShootoutRoundIndex, new ShootoutRound());
                round = shootoutAction.ShootoutRounds[@event.ShootoutRoundIndex];
            }

            if (@event.TeamId == TeamId.TeamOne)
            {
                round.TeamOneOutcome = @event.ShootoutShotOutcome;
            }
            else
            {
                round.TeamTwoOutcome = @event.ShootoutShotOutcome;
            }

            shootoutAction.ShootoutRounds[@event.ShootoutRoundIndex] = round;
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shootoutAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(ShootoutRoundRemovedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var shootoutAction = actionLog.GetGameAction<ShootoutAction>(@event.AggregateId);

            // Removal happens only when the slot holds a round. An out-of-range index or a null
            // slot leaves the list unchanged, but the update and flag check still run.
            if (shootoutAction.ShootoutRounds.ElementAtOrDefault(@event.ShootoutRoundIndex) != null)
            {
                shootoutAction.ShootoutRounds.RemoveAt(@event.ShootoutRoundIndex);
                // After RemoveAt, null slots are filtered out and the list is rebuilt, so later
                // rounds move down. For example, removing index 1 from rounds A, B, C leaves A, C,
                // and C is then at index 1.
                var shootoutRounds = shootoutAction.ShootoutRounds.Where(x => x != null);
                shootoutAction.ShootoutRounds = shootoutRounds.ToList();
            }

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shootoutAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(ShootoutConfirmedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var shootoutAction = actionLog.UpdateGameAction<ShootoutAction>(@event.AggregateId, a => { a.IsConfirmed = @event.IsConfirmed; });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shootoutAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(ShootoutEditedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            // An edit replaces the whole shootout state from the event rather than merging it:
            // type, rounds, clock, user flag and both confirmation flags.
            var shootoutAction = actionLog.UpdateGameAction<ShootoutAction>(@event.AggregateId, a =>
            {
                a.ShootoutType = @event.ShootoutType;
                // The spread builds a new list from the event's rounds. Later Insert and RemoveAt
                // calls on the action therefore do not change the event's collection, though the
                // round objects in it are the same instances.
                a.ShootoutRounds = [.. @event.ShootoutRounds];
                a.GameClock = @event.GameClock;
                a.UpdateUserFlag(@event.IsUserFlagged);
                a.IsConfirmed = @event.IsConfirmed;
                a.IsScoreConfirmed = @event.IsScoreConfirmed;
            });
            
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shootoutAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(ShootoutInsertedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);
            // An inserted shootout arrives fully described, so it is built with all fields before
            // it enters the log. Period data and the action number are taken the same way as in
            // ShootoutStartedEvent.
            var shootoutAction = new ShootoutAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, actionLog.NextActionNumber)
            {
                ShootoutType = @event.ShootoutType,
                ShootoutRounds = [.. @event.ShootoutRounds],
                IsConfirmed = @event.IsConfirmed,
                IsScoreConfirmed = @event.IsScoreConfirmed
            };
            shootoutAction.UpdateUserFlag(@event.IsUserFlagged);
            var action = actionLog.InsertGameAction(@event.InsertPosition, shootoutAction, out var previousActionId);
            // Passes isInserted true so subscribers can tell an inserted action from one added
            // live.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, action, @event.UtcEventTime, true);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Only stores the ruleset on the log. No action changes, so no notification is raised and
        /// no flag check runs.
        /// </summary>
        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            actionLog.UpdateRuleset(@event.Ruleset);
        }

        private void HandleEvent(GameEndedEvent @event)
        {
            // A normal end has no reason, so an empty string is passed. GameEndedEarlyEvent and
            // GameAbandonedEvent pass the event's Reason instead.
            HandleGameEnd(@event.FixtureId, @event.Metadata.CorrelationId, @event.AggregateId, @event.ActionRelativePosition, @event.GameClock, @event.UtcEventTime,
                GameState.Ended, string.Empty);
        }

        private void HandleEvent(GameEndedEarlyEvent @event)
        {
            HandleGameEnd(@event.FixtureId, @event.Metadata.CorrelationId, @event.AggregateId, @event.ActionRelativePosition, @event.GameClock, @event.UtcEventTime,
                GameState.EndedEarly, @event.Reason);
        }

        private void HandleEvent(GameAbandonedEvent @event)
        {
            HandleGameEnd(@event.FixtureId, @event.Metadata.CorrelationId, @event.AggregateId, @event.ActionRelativePosition, @event.GameClock, @event.UtcEventTime,
                GameState.GameAbandoned, @event.Reason);
        }

        /// <summary>
        /// Finalizing does not add an action. It stamps GameFinalized on the existing GameEndAction
        /// with the event time and raises an update, without a flag check.
        /// </summary>
        private void HandleEvent(GameFinalizedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameEnd = actionLog.UpdateGameAction<GameEndAction>(@event.AggregateId, a => { a.GameFinalized = @event.UtcEventTime; });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameEnd, @event.UtcEventTime);
        }

        /// <summary>
        /// Shared by the three end handlers. Unlike shootout actions, the period data here comes
        /// from the log's current period, not from a period id in the event.
        /// </summary>
        internal void HandleGameEnd(string fixtureId, Guid correlationId, Guid aggregateId, GameActionRelativePosition relativePosition, TimeSpan gameClock, DateTime utcEventTime, GameState gameState, string reason)
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            // GameEnded is always the event time. GameFinalized is set at once only for
            // GameAbandoned and EndedEarly; for Ended it stays null until a GameFinalizedEvent
            // fills it.
            var gameEnd = new GameEndAction(aggregateId, actionLog.CurrentPeriodId, gameClock, actionLog.CurrentPeriodSequenceNumber, actionLog.CurrentPeriodNumber, actionLog.PeriodType, actionLog.NextActionNumber, gameState, reason)
            {
                GameEnded = utcEventTime,
                GameFinalized = gameState == GameState.GameAbandoned || gameState == GameState.EndedEarly ? utcEventTime : null
            };
            var action = actionLog.InsertGameAction(relativePosition, gameEnd, out var previousActionId);

            RaiseGameActionAddedAfter(fixtureId, correlationId, previousActionId, action, utcEventTime, false);
            // Once the game end is in the log, every action implementing IFlaggableGameAction is
            // passed to ValidateActions. Only after that does HandleFlaggedAction run.
            ValidateActions(fixtureId, correlationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(fixtureId, correlationId, actionLog);
        }

        #endregion

        /// <summary>
        /// Returns the same result as GetGameActions(string). Both, like every query here, go
        /// through GetOrCreateAggregatedValue just as the handlers do.
        /// </summary>
        public IGameAction[] GetActionLog(string fixtureId)
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            return actionLog.GetGameActions();
        }

        public IGameAction GetGameAction(string fixtureId, Guid id)
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            return actionLog.GetGameAction(id);
        }

        public IGameAction GetLastGameActionBeforeTime(string fixtureId, int periodSequenceNumber, TimeSpan gameClock)
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            // Returns the last action in log order whose period sequence number is at or below the
            // given one and whose GameClock is greater than the given clock. For example, for
            // sequence 2 at 05:00, an action at sequence 1 with 12:00 matches, but one at sequence
            // 2 with 04:00 does not. If nothing matches, the result is null.
            return actionLog.GetGameActions().LastOrDefault(x => x.PeriodSequenceNumber <= periodSequenceNumber && x.GameClock > gameClock);
        }

        public IGameAction[] GetGameActions(string fixtureId)
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            return actionLog.GetGameActions();
        }

        public T[] GetGameActions<T>(string fixtureId) where T : IGameAction
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            return actionLog.GetGameActions<T>();
        }

        public T GetGameAction<T>(string fixtureId, Guid id) where T : IGameAction
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            return actionLog.GetGameAction<T>(id);
        }

        public T GetNextGameAction<T>(string fixtureId, Guid id) where T : IGameAction
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            return actionLog.GetNextGameAction<T>(id);
        }

        public T GetPreviousGameAction<T>(string fixtureId, Guid id) where T : IGameAction
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            return actionLog.GetPreviousGameAction<T>(id);
        }

        public bool TryGetGameAction<T>(string fixtureId, Guid id, out T action) where T : IGameAction
        {
            var actionLog = GetOrCreateAggregatedValue(fixtureId);
            // GetGameActionOrDefault returns default(T) when no action is found. The result is
            // compared to that default, so for reference types a null action makes the method
            // return false.
            action = actionLog.GetGameActionOrDefault<T>(id);
            return !Equals(action, default(T));
        }

        /// <summary>
        /// Each fixture id gets its own fresh ActionLogValue.
        /// </summary>
        protected override ActionLogValue CreateAggregatedValue(string fixtureId)
        {
            return new ActionLogValue(fixtureId);
        }

        /// <summary>
        /// Intentionally empty: no extra work is done for a fixture after it is rebootstrapped.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ActionLogValue aggregatedValue)
        {
        }

        /// <summary>
        /// The null-conditional invoke means nothing happens when no handler is subscribed.
        /// previousActionId is whatever InsertGameAction reported, passed on unchanged.
        /// </summary>
        private void RaiseGameActionAddedAfter(string fixtureId, Guid correlationId, Guid? previousActionId, IGameAction gameAction, DateTime actionAddedTime, bool isInserted = false)
        {
            ActionAddedAfter?.Invoke(this, new ActionLogAddedAfterEventArgs(fixtureId, correlationId, previousActionId, gameAction, actionAddedTime, isInserted));
        }

        private void RaiseGameActionUpdated(string fixtureId, Guid correlationId, IGameAction gameAction, DateTime actionEditedTime)
        {
            ActionUpdated?.Invoke(this, new ActionLogChangedEventArgs(fixtureId, correlationId, gameAction, actionEditedTime));
        }

        /// <summary>
        /// Uses the same event args type as an update; subscribers tell a deletion apart only by
        /// which event fires.
        /// </summary>
        private void RaiseGameActionDeleted(string fixtureId, Guid correlationId, IGameAction gameAction, DateTime actionDeletedTime)
        {
            ActionDeleted?.Invoke(this, new ActionLogChangedEventArgs(fixtureId, correlationId, gameAction, actionDeletedTime));
        }

        /// <summary>
        /// Carries flaggedActionStatus as a single flag for the whole fixture's log, not for one
        /// action.
        /// </summary>
        private void RaiseActionLogHasFlaggedActionsChanged(string fixtureId, Guid correlationId, bool flaggedActionStatus)
        {
            ActionLogHasFlaggedActionsChanged?.Invoke(this, new ActionLogHasFlaggedActionsChangedEventArgs(fixtureId, correlationId, flaggedActionStatus));
        }
    }
}
