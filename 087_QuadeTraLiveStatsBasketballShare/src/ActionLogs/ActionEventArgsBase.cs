/*
 * Base data for per-action events: the affected action and the time it changed, plus the fixture
 * fields.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public abstract class ActionEventArgsBase : FixtureEventArgsBase
{
    public required GameAction GameAction { get; init; }
    public required DateTime ActionChangedTime { get; init; }
}
