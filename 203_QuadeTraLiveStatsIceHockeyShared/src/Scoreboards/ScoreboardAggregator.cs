/*
 * Keeps one ScoreboardValue per fixture id. The base class creates it through
 * CreateAggregatedValue the first time GetOrCreateAggregatedValue sees that fixture. State arrives
 * by two routes: game-control events registered with the Dispatcher (period, clock, countdown,
 * score reliability and interruption), and add, update and delete notifications from
 * ActionLogAggregator that carry scoring and shooting actions. Each handler changes the fixture's
 * value first and then builds a fresh Scoreboard for ScoreboardUpdated. The snapshot therefore
 * always shows the change that triggered it. The query methods read the same per-fixture state
 * that these handlers write.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Clocks;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.GameInterruptions;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Score;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    public class ScoreboardAggregator : ReadModelAggregatorBase<ScoreboardValue>
    {
        /// <summary>
        /// Raised after scoreboard is updated
        /// </summary>
        public event EventHandler<ScoreboardUpdatedEventArgs> ScoreboardUpdated;

        /// <summary>
        /// Subscribes to the action log here, so action changes reach this aggregator only when
        /// they come through the ActionLogAggregator instance passed in.
        /// </summary>
        public ScoreboardAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator)
            : base(eventStreamSubscriber)
        {
            Dispatcher.Register<PeriodSetUpEventBase>(this, HandleEvent);
            Dispatcher.Register<PeriodStateChangedEventBase>(this, HandleEvent);
            Dispatcher.Register<ClockSetUpEvent>(this, HandleEvent);
            Dispatcher.Register<ClockStartedEvent>(this, HandleEvent);
            Dispatcher.Register<ClockStoppedEvent>(this, HandleEvent);
            Dispatcher.Register<ClockAdjustedEvent>(this, HandleEvent);
            Dispatcher.Register<ClockSetEvent>(this, HandleEvent);
            Dispatcher.Register<PreGameCountdownSetEvent>(this, HandleEvent);
            Dispatcher.Register<ScoreReliabilityStatusChangedEvent>(this, HandleEvent);
            Dispatcher.Register<GameInterruptionStatusSetEvent>(this, HandleEvent);

            actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedAfter;
            actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionUpdated;
            actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;
        }

        /// <summary>
        /// All three queries use GetOrCreateAggregatedValue. A query for an unknown fixture
        /// therefore creates an empty value for it rather than failing.
        /// </summary>
        public Scoreboard GetScoreboard(string fixtureId) => GetOrCreateAggregatedValue(fixtureId).GetScoreboard();

        public Score GetScoreAtTimeOfAction(string fixtureId, Guid actionId) => GetOrCreateAggregatedValue(fixtureId).GetScoreAtTimeOfAction(actionId);

        public IReadOnlyDictionary<Guid, Score> GetActionScores(string fixtureId) => GetOrCreateAggregatedValue(fixtureId).GetActionScores();

        /// <summary>
        /// The action is always removed; a notification is raised only for shooting and scoring
        /// actions, since other actions do not change the counts shown.
        /// </summary>
        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            var aggregateValue = GetOrCreateAggregatedValue(e.FixtureId);

            // Removal comes before the type check, so the scoreboard that is raised already leaves
            // out the deleted action.
            aggregateValue.RemoveAction(e.GameAction.Id);

            // Both shooting and scoring actions change what the scoreboard shows.
            if (e.GameAction is IShootingGameAction || e.GameAction is IScoringGameAction)
            {
                RaiseScoreboardUpdated(e.FixtureId, e.CorrelationId, aggregateValue.GetScoreboard());
            }
        }

        /// <summary>
        /// Scoring is tested before shooting, so an action that implements both interfaces is
        /// updated only as a scoring action. Unlike add and delete, this handler raises a
        /// notification for every updated action, including ones that are neither scoring nor
        /// shooting.
        /// </summary>
        private void ActionLogAggregatorOnActionUpdated(object sender, ActionLogChangedEventArgs e)
        {
            var aggregateValue = GetOrCreateAggregatedValue(e.FixtureId);

            if (e.GameAction is IScoringGameAction scoringGameAction)
            {
                aggregateValue.UpdateScoringAction(scoringGameAction);
            }
            else if (e.GameAction is IShootingGameAction shootingGameAction)
            {
                aggregateValue.UpdateShootingAction(shootingGameAction);
            }
            
            RaiseScoreboardUpdated(e.FixtureId, e.CorrelationId, aggregateValue.GetScoreboard());
        }

        /// <summary>
        /// e.AfterId tells the value which existing action the new one follows. The value can then
        /// rebuild running totals in action order for GetScoreAtTimeOfAction.
        /// </summary>
        private void ActionLogAggregatorOnActionAddedAfter(object sender, ActionLogAddedAfterEventArgs e)
        {
            var aggregateValue = GetOrCreateAggregatedValue(e.FixtureId);

            // Scoring is checked before shooting, so an action that implements both is added only
            // through AddScoringAction.
            if (e.GameAction is IScoringGameAction scoringGameAction)
            {
                aggregateValue.AddScoringAction(e.AfterId, scoringGameAction);
            }
            else if (e.GameAction is IShootingGameAction shootingGameAction)
            {
                aggregateValue.AddShootingAction(e.AfterId, shootingGameAction);
            }
            else
            {
                // Other actions are still placed in the order after AfterId, but the early return
                // skips the notification because they do not change the counts shown.
                aggregateValue.AddAction(e.AfterId, e.GameAction.Id);
                return;
            }
            RaiseScoreboardUpdated(e.FixtureId, e.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(PeriodSetUpEventBase @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // The event's AggregateId is passed as the period id, alongside the sequence number,
            // the one-based number, the type and the initial state.
            aggregateValue.SetUpPeriod(@event.AggregateId,
                                       @event.PeriodSequenceNumber,
                                       @event.PeriodNumber,
                                       @event.PeriodType,
                                       @event.State);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(PeriodStateChangedEventBase @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // No period id is passed, so the state change applies to whichever period the value
            // currently holds.
            aggregateValue.SetPeriodState(@event.State);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(ClockSetUpEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // Clock setup and ClockSetEvent both go through SetClock with the same arguments.
            aggregateValue.SetClock(@event.IsRunning, 
                                    @event.GameClock, 
                                    @event.UtcEventTime);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(ClockStartedEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // The event's UtcEventTime, not the time of handling, becomes the clock's last-updated
            // stamp. Start, stop and adjust all follow this pattern.
            aggregateValue.StartClock(@event.GameClock, @event.UtcEventTime);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(ClockStoppedEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregateValue.StopClock(@event.GameClock, @event.UtcEventTime);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(ClockAdjustedEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregateValue.AdjustClock(@event.GameClock, @event.UtcEventTime);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(ClockSetEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregateValue.SetClock(@event.IsRunning, @event.GameClock, @event.UtcEventTime);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(PreGameCountdownSetEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // The countdown gets a running flag and a clock value through its own method, separate
            // from SetClock.
            aggregateValue.SetPreGameCountdown(@event.IsRunning, @event.GameClock, @event.UtcEventTime);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(GameInterruptionStatusSetEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // Passes the reason, the optional duration and the game clock at the moment the
            // interruption was applied.
            aggregateValue.SetGameInterruptionStatus(@event.GameInterruptionReason, @event.Duration, @event.GameClock);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        private void HandleEvent(ScoreReliabilityStatusChangedEvent @event)
        {
            var aggregateValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // Only the reliability flag changes, but a full scoreboard is still raised.
            aggregateValue.SetScoreReliabilityStatus(@event.ScoreReliabilityStatus);

            RaiseScoreboardUpdated(@event.FixtureId, @event.Metadata.CorrelationId, aggregateValue.GetScoreboard());
        }

        /// <summary>
        /// Every call builds new event args. With no subscribers, the null-conditional Invoke does
        /// nothing.
        /// </summary>
        private void RaiseScoreboardUpdated(string fixtureId, Guid correlationId, Scoreboard scoreboard)
        {
            ScoreboardUpdated?.Invoke(this, new ScoreboardUpdatedEventArgs(fixtureId, correlationId, scoreboard));
        }

        /// <summary>
        /// Nothing extra is done after a fixture is rebootstrapped.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ScoreboardValue aggregatedValue)
        {
        }

        /// <summary>
        /// The factory the base class uses when a fixture id has no value yet.
        /// </summary>
        protected override ScoreboardValue CreateAggregatedValue(string fixtureId)
        {
            return new ScoreboardValue(fixtureId);
        }
    }
}
