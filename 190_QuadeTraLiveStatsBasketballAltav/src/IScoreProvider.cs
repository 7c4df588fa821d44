/*
 * Declares the one lookup that returns scoring statistics for a fixture, optionally narrowed to a
 * match time range.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator
{
    public interface IScoreProvider
    {
        ScoringStatistics GetScoringStatistics(string fixtureId, MatchTimeRange timeRange = null);
    }
}
