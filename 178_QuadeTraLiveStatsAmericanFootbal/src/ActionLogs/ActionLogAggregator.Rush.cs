/*
 * Handles rush events. RushAddedEvent inserts a RushAction for the team that owns the play, not a
 * team taken from the event. It then sets the previous action's outcome to Rush and raises the
 * rush, with no possession-loss pass. The direction and QB-scramble events each change one field
 * of the rush found by the event's aggregate id. They send a single-action update through
 * NotifyGameActionUpdated and leave play end and flags alone.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchback;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator 
    {
        private void HandleEvent(RushAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // The play must already be in the log, because the rush takes its team from it.
            var play = actionLogValue.GetPlay(@event.PlayId);

            var rushAction = new RushAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                Period = @event.Period,
            };

            actionLogValue.AddGameActionAfter(@event.PreviousActionId, rushAction);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(rushAction);

            UpdateActionOutcome(actionLogValue, @event.PreviousActionId, ActionType.Rush, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }

        private void HandleEvent(RushDirectionSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<RushAction>(@event.AggregateId);
            action.Direction = @event.Direction;

            // This path passes the event's correlation id and UTC time instead of building a
            // changes tracker.
            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(RushQBScrambleSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<RushAction>(@event.AggregateId);
            action.QBScramble = @event.QBScramble;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }
    }
}
