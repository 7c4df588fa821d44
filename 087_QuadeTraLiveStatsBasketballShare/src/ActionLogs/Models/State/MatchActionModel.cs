/*
 * Wraps a required Metadata value that can only be set during initialization.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;

public sealed class MatchActionModel
{
    public required Metadata Metadata { get; init; }
}
