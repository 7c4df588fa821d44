/*
 * Handles return events for the fixture's action log. ReturnAddedEvent inserts a ReturnAction
 * after the previous action, re-checks possession loss for its play, sets the previous action's
 * outcome to Return and raises the new action. NoReturnSetEvent later changes the flag on the
 * ReturnAction found by the event's aggregate id and recomputes play end and flags.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Return;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator
    {
        private void HandleEvent(ReturnAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var returnAction = new ReturnAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                PlayerOrTeam = actionLogValue.GetPreviousPlayerOrTeamForReturn(@event.PreviousActionId),
                // Find the yard line from previous play/actions
                YardLine = actionLogValue.GetPreviousActionYardLine(@event.PreviousActionId),
                Period = @event.Period,
            };

            actionLogValue.AddGameActionAfter(@event.PreviousActionId, returnAction);

            UpdatePossessionLoss(actionLogValue, returnAction.PlayId);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(returnAction);

            UpdateActionOutcome(actionLogValue, @event.PreviousActionId, ActionType.Return, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }

        private void HandleEvent(NoReturnSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<ReturnAction>(@event.AggregateId);

            action.NoReturn = @event.NoReturn;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(action);

            // The tracker is passed in, so anything UpdatePlayEndAndFlags changes is raised with
            // the return in one RaiseChanges call.
            UpdatePlayEndAndFlags(actionLogValue, action.PlayId, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }
    }
}
