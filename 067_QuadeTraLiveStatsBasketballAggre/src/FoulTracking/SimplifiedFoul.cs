/*
 * Holds one foul reduced to a category, a free-throw outcome and the period it happened in. All
 * three values are fixed by the primary constructor.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class SimplifiedFoul(SimplifiedFoulType type, SimplifiedFoulFreeThrowsCount foulFreeThrowsCount, PeriodInfoDto period)
{
    public SimplifiedFoulType Type { get; } = type;
    public SimplifiedFoulFreeThrowsCount FoulFreeThrowsCount { get; } = foulFreeThrowsCount;
    public PeriodInfoDto Period { get; } = period;
}
