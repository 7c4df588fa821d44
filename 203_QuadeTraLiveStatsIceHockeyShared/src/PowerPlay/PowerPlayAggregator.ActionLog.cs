using System;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay
{
    public partial class PowerPlayAggregator
    {
        /// <summary>
        /// Each change of the action log is applied to the fixture's copy of the log, the power
        /// plays are replayed from it and the new state is published.
        /// </summary>
        private void ActionLogAggregatorOnActionAddedAfter(object sender, ActionLogAddedAfterEventArgs e)
        {
            ApplyActionLogChange(e, value => value.AddAction(e.AfterId, e.GameAction));
        }

        private void ActionLogAggregatorOnActionUpdated(object sender, ActionLogChangedEventArgs e)
        {
            ApplyActionLogChange(e, value => value.UpdateAction(e.GameAction));
        }

        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            ApplyActionLogChange(e, value => value.DeleteAction(e.GameAction));
        }

        private void ApplyActionLogChange(ActionLogChangedEventArgs e, Action<PowerPlayValue> change)
        {
            PowerPlayValue powerPlayValue = GetOrCreateAggregatedValue(e.FixtureId);

            change(powerPlayValue);
            powerPlayValue.RecalculatePowerPlays();

            RaisePowerPlayUpdated(e.FixtureId, e.CorrelationId, powerPlayValue);
        }
    }
}
