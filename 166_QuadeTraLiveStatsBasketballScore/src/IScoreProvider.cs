/*
 * Contract for getting a fixture's scoring statistics, optionally limited to a match time range,
 * which defaults to null.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    public interface IScoreProvider
    {
        ScoringStatistics GetScoringStatistics(string fixtureId, MatchTimeRange timeRange = null);
    }
}
