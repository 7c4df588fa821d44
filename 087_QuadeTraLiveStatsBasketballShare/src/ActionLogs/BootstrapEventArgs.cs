/*
 * Event data naming a fixture to bootstrap; it carries no correlation id.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public sealed class BootstrapEventArgs : EventArgs
{
    public required string FixtureId { get; init; }
}
