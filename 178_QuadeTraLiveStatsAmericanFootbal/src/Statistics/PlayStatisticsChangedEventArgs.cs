/*
 * Immutable payload for the aggregator's update and delete events, carrying the fixture, the
 * correlation id and time of the triggering change, and the affected play's statistics.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    public class PlayStatisticsChangedEventArgs
    {
        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public PlayStatistics PlayStatistics { get; }

        public DateTime TimeActualUtc { get; }

        public PlayStatisticsChangedEventArgs(string fixtureId, Guid correlationId, DateTime timeActualUtc,
            PlayStatistics playStatistics)
        {
            // Fixture id, time and statistics must not be default, but CorrelationId is not
            // checked, so Guid.Empty passes through unchanged.
            Guard.ArgumentNotDefault(fixtureId, nameof(fixtureId));
            Guard.ArgumentNotDefault(timeActualUtc, nameof(timeActualUtc));
            Guard.ArgumentNotDefault(playStatistics, nameof(playStatistics));

            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            PlayStatistics = playStatistics;
        }
    }
}
