/*
 * Event data for a moved action, with a nullable previous action id.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public class ActionMovedEventArgs : ActionEventArgsBase
{
    public required int? PreviousActionId { get; init; }
}
