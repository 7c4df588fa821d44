/*
 * Folds a muff into the fixture's action log. A MuffAction for the event's team is inserted after
 * the given previous action, possession loss is re-checked for its play, and the previous action's
 * outcome becomes Muff. The new action is then raised as a change.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator
    {
        private void HandleEvent(MuffAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var muffAction = new MuffAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Period = @event.Period,
            };

            actionLogValue.AddGameActionAfter(@event.PreviousActionId, muffAction);

            // Called after insertion, so any lookup of the play's actions it makes already
            // includes the muff.
            UpdatePossessionLoss(actionLogValue, muffAction.PlayId);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(muffAction);

            UpdateActionOutcome(actionLogValue, @event.PreviousActionId, ActionType.Muff, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }
    }
}
