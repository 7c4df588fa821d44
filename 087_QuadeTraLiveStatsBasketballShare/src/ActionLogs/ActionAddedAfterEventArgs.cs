/*
 * Event data for an added action: the nullable previous action id and an inserted flag.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public class ActionAddedAfterEventArgs : ActionEventArgsBase
{
    public required int? PreviousActionId { get; init; }
    public required bool IsInserted { get; init; }
}
