namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore
{
  using System;
  using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;

  public partial class BoxScoreAggregator
  {
    /// <summary>
    /// Each change of the action log is applied to the fixture's copy of the log; outside a
    /// rebuild the common face-off and out-of-play players are refreshed, in the same order as
    /// after a rebuild.
    /// </summary>
    private void ActionLogAggregatorOnActionAddedAfter(object sender, ActionLogAddedAfterEventArgs e)
    {
      this.ApplyActionLogChange(e, value => value.AddOrUpdateAction(e.GameAction));
    }

    private void ActionLogAggregatorOnActionUpdated(object sender, ActionLogChangedEventArgs e)
    {
      this.ApplyActionLogChange(e, value => value.AddOrUpdateAction(e.GameAction));
    }

    private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
    {
      this.ApplyActionLogChange(e, value => value.DeleteAction(e.GameAction.Id));
    }

    private void ApplyActionLogChange(ActionLogChangedEventArgs e, Action<BoxScoreValue> change)
    {
      var value = this.GetOrCreateAggregatedValue(e.FixtureId);
      change(value);

      if (!value.IsRebootstrapping)
      {
        this.RefreshCommonFaceOffPlayers(e.FixtureId, e.CorrelationId, value);
        this.RefreshOutOffPlayPlayers(e.FixtureId, e.CorrelationId, value);
      }
    }
  }
}
