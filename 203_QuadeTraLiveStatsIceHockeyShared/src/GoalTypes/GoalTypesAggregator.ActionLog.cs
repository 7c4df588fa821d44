using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes
{
    public partial class GoalTypesAggregator
    {
        /// <summary>
        /// Each change of the action log is applied to the fixture's copy of the log and the goal
        /// types are worked out again with the power plays (which the power-play aggregator, built
        /// first, has already replayed) and the goalies on ice; changed goal types are published.
        /// </summary>
        private void ActionLogAggregatorOnActionAddedAfter(object sender, ActionLogAddedAfterEventArgs e)
        {
            ApplyActionLogChange(e, value => value.AddOrUpdateAction(e.GameAction));
        }

        private void ActionLogAggregatorOnActionUpdated(object sender, ActionLogChangedEventArgs e)
        {
            ApplyActionLogChange(e, value => value.AddOrUpdateAction(e.GameAction));
        }

        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            ApplyActionLogChange(e, value => value.DeleteAction(e.GameAction.Id));
        }

        private void ApplyActionLogChange(ActionLogChangedEventArgs e, Action<GoalTypesValue> change)
        {
            var value = GetOrCreateAggregatedValue(e.FixtureId);
            var originalGoalTypes = new Dictionary<Guid, GoalTypeInfo>(value.GetGoalTypes());

            change(value);
            value.RefreshAndGetGoalTypes(powerPlayAggregator.GetPowerPlayOpportunities(e.FixtureId), goaliesOnIceAggregator);

            RaiseNotifyChangedGoalTypes(e.FixtureId, originalGoalTypes);
        }
    }
}
