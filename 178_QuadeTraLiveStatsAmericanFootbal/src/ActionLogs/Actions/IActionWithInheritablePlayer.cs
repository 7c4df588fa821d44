namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    /// <summary>
    /// Marks an action that takes over the player assigned to the action before it in the same
    /// play (see ActionLogValue.UpdateInheritablePlayer); it adds no members.
    /// </summary>
    public interface IActionWithInheritablePlayer
    {
    }
}
