using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals
{
    /// <summary>
    /// Keeps the fixture's copy of the action log current; goals are rebuilt from it on read.
    /// </summary>
    public partial class GoalsAggregator
    {
        private void ActionLogAggregatorOnActionAddedAfter(object sender, ActionLogAddedAfterEventArgs e)
            => GetOrCreateAggregatedValue(e.FixtureId).AddOrUpdateAction(e.GameAction);

        private void ActionLogAggregatorOnActionUpdated(object sender, ActionLogChangedEventArgs e)
            => GetOrCreateAggregatedValue(e.FixtureId).AddOrUpdateAction(e.GameAction);

        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
            => GetOrCreateAggregatedValue(e.FixtureId).DeleteAction(e.GameAction.Id);
    }
}
