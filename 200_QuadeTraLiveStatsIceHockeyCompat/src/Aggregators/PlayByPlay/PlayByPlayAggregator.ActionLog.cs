using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay
{
    /// <summary>
    /// Keeps the fixture's copy of the action log current; plays are rebuilt from it on read.
    /// </summary>
    public partial class PlayByPlayAggregator
    {
        private void ActionLogAggregatorOnActionAddedAfter(object sender, ActionLogAddedAfterEventArgs e)
            => GetOrCreateAggregatedValue(e.FixtureId).AddOrUpdateAction(e.GameAction);

        private void ActionLogAggregatorOnActionUpdated(object sender, ActionLogChangedEventArgs e)
            => GetOrCreateAggregatedValue(e.FixtureId).AddOrUpdateAction(e.GameAction);

        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
            => GetOrCreateAggregatedValue(e.FixtureId).DeleteAction(e.GameAction.Id);
    }
}
