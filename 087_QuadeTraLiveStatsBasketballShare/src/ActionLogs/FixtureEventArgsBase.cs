/*
 * Base event data holding a required fixture id and correlation Guid.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public abstract class FixtureEventArgsBase : EventArgs
{
    public required string FixtureId { get; init; }

    public required Guid CorrelationId { get; init; }
}
