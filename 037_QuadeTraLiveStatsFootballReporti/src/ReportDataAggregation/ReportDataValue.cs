/*
 * Holds one fixture's extra-time entries, keyed by game action id, together with the possession
 * calculator used when building report statistics. The aggregator's event handlers mutate the
 * entries, and report generators read them through the ExtraTimes snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.Possession;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;

namespace QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;

public sealed class ReportDataValue : AggregatedValueBase
{
    private readonly Dictionary<int, ExtraTime> _extraTimes = new();

    public ReportDataValue(PossessionCalculator possessionCalculator)
    {
        PossessionCalculator = possessionCalculator;
    }

    /// <summary>
    /// Returns a fresh array copy, in the dictionary's enumeration order, not sorted by phase or
    /// time.
    /// </summary>
    internal ExtraTime[] ExtraTimes => _extraTimes.Values.ToArray();

    internal PossessionCalculator PossessionCalculator { get; }

    public void AddOrUpdateExtraTime(int id, Aggregators.Phase phase, TimeSpan time)
    {
        // The indexer assignment inserts or replaces, so duplicate ids never throw.
        _extraTimes[id] = new ExtraTime(phase, time);
    }

    /// <summary>
    /// Leaves the dictionary untouched when the id is unknown, and keeps the existing phase when
    /// replacing the time.
    /// </summary>
    public void UpdateExtraTime(int id, TimeSpan time)
    {
        if (!_extraTimes.TryGetValue(id, out var existing))
        {
            return;
        }

        _extraTimes[id] = new ExtraTime(existing.Phase, time);
    }

    public void DeleteExtraTime(int id)
    {
        _extraTimes.Remove(id);
    }
}
