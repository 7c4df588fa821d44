/*
 * Pairs an aggregator phase with a time inside it; Phase must be assigned at initialisation.
 */
using System;
using QuadeTra.LiveStats.Football.Aggregators;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models
{
    public sealed class GameTime
    {
        public Phase Phase { get; init; } = null!;
        public TimeSpan Time { get; init; }
    }
}
