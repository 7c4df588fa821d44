/*
 * Keeps per-period records in the order they were created, treating the last one added as the
 * current period and the one before it as the previous. Removing the last record makes its
 * predecessor current again. Clear swaps in a fresh list, so records returned earlier stay usable
 * but are no longer tracked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain.State;

internal sealed class PeriodAggregate
{
    private List<PeriodInfo> _periods = new();

    public PeriodInfo Current => GetCurrent();

    /// <summary>
    /// Unlike Current, this and CurrentPeriodState return null instead of throwing when no period
    /// exists.
    /// </summary>
    public Period? CurrentPeriod => _periods.LastOrDefault()?.Period;

    public PeriodState? CurrentPeriodState => _periods.LastOrDefault()?.PeriodState;

    public PeriodInfo Create(Period period)
    {
        var item = PeriodInfo.New(period);
        _periods.Add(item);
        return item;
    }

    public void DeleteCurrent()
    {
        var current = _periods.LastOrDefault();
        if (current is not null)
        {
            _periods.Remove(current);
        }
    }

    public PeriodInfo GetCurrent()
    {
        return _periods.LastOrDefault() ?? throw new InvalidOperationException("Current period info does not exist.");
    }

    public PeriodInfo GetPrevious()
    {
        if (_periods.Count < 2)
        {
            throw new InvalidOperationException("Previous period info does not exist.");
        }
        // ^2 counts from the end: with three periods this returns index 1.
        return _periods[^2];
    }

    public PeriodInfo Get(Period period)
    {
        // If the same period was created twice, this returns the earliest entry, not the current
        // one.
        return _periods.FirstOrDefault(x => x.Period == period) ?? throw new InvalidOperationException("Period info does not exist.");
    }

    public void Clear()
    {
        _periods = new();
    }
}
