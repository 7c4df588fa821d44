/*
 * Handles a new touchback. The TouchbackAction is charged to the team opposite the play's team and
 * inserted after the previous action. The touchback becomes that previous action's outcome, and
 * play end and flags are recomputed before the changes are raised.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchback;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator
    {
        private void HandleEvent(TouchbackAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var play = actionLogValue.GetPlay(@event.PlayId);

            // GetOppositeTeam flips the play's team, so a touchback on a play run by one side is
            // charged to the other side.
            var touchbackAction = new TouchbackAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId.GetOppositeTeam())
            {
                Period = @event.Period,
            };

            actionLogValue.AddGameActionAfter(@event.PreviousActionId, touchbackAction);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(touchbackAction);

            UpdateActionOutcome(actionLogValue, @event.PreviousActionId, ActionType.Touchback, changesTracker);

            // Runs after the outcome update, so both edits share the tracker raised below.
            UpdatePlayEndAndFlags(actionLogValue, touchbackAction.PlayId, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }
    }
}
