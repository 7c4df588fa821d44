using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;

namespace QuadeTra.LiveStats.Basketball.BoxScore
{
    /// <summary>
    /// Builds the statistics sheet of one fixture for the whole game or a chosen part of it.
    /// </summary>
    public interface IBoxScoreProvider
    {
        /// <summary>
        /// Get the box score entry for the game
        /// </summary>
        /// <param name="fixtureId">Fixture Id</param>
        /// <returns>Box score information</returns>
        public Model.BoxScore GetBoxScore(string fixtureId);

        /// <summary>
        /// Get the box score entry for the game with a specific time range 
        /// </summary>
        /// <param name="fixtureId">Fixture Id</param>
        /// <param name="timeRange">Game time range</param>
        /// <returns>Box score information</returns>
        Model.BoxScore GetBoxScore(string fixtureId, MatchTimeRange timeRange);

        /// <summary>
        /// Get the box score entry for the game with a specific time range 
        /// </summary>
        /// <param name="fixtureId">Fixture Id</param>
        /// <param name="timeRange">Game time range</param>
        /// <param name="combineOvertimesToOne">Combine all overtimes to one</param>
        /// <returns>Box score information with period box scores</returns>
        BoxScoreWithPeriodBoxScores GetBoxScoreWithPeriodBoxScores(string fixtureId, MatchTimeRange timeRange, bool combineOvertimesToOne);
    }
}
