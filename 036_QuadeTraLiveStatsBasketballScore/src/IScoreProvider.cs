using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation;

/// <summary>
/// The interface for score related providers
/// </summary>
public interface IScoreProvider
{
    /// <summary>
    /// Calculates scoring statistics about the match.
    /// </summary>
    /// <param name="timeRange">Optional time restriction</param>
    ScoringStatistics GetScoringStatistics(string fixtureId, MatchTimeRange timeRange = null);
}
