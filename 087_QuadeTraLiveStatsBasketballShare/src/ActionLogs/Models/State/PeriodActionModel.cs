/*
 * Holds a period's metadata, time and status. All three must be set at creation, and only time and
 * status can change later.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;

public sealed class PeriodActionModel
{
    public required Metadata Metadata { get; init; }
    public required PeriodTime PeriodTime { get; set; }
    public required PeriodStatus PeriodStatus { get; set; }
}
