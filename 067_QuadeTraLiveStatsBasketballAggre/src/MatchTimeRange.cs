/*
 * A span of play between two settable PeriodTime points, either of which may be null.
 * GetFullMatchTimeRange runs from regular period 1 with the clock at the period length to the last
 * started period's finish time, and falls back to regular period 1 when no period is given.
 * IsFullMatch compares against those same bounds using PeriodTime equality.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public class MatchTimeRange
{
    public PeriodTime From { get; set; }

    public PeriodTime To { get; set; }

    public static MatchTimeRange GetFullMatchTimeRange(TimeSpan regularPeriodLength, Period lastStartedPeriod, TimeSpan lastStartedPeriodFinishTime)
    {
        var lastPeriod = lastStartedPeriod ?? new Period(1, false);

        return new MatchTimeRange
        {
            From = new PeriodTime(1, false, regularPeriodLength),
            To = new PeriodTime(lastPeriod.Number, lastPeriod.IsOvertime, lastStartedPeriodFinishTime)
        };
    }

    public bool IsDefined()
    {
        return From != null && To != null;
    }

    public bool IsFullMatch(TimeSpan regularPeriodLength, Period lastStartedPeriod, TimeSpan lastStartedPeriodFinishTime)
    {
        return From == new PeriodTime(1, false, regularPeriodLength) && To == new PeriodTime(lastStartedPeriod.Number, lastStartedPeriod.IsOvertime, lastStartedPeriodFinishTime);
    }
}
