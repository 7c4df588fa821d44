/*
 * Records a timeout as a game action in the statistics list; applying it changes no box-score
 * figure, so it only holds its place among the game actions.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics
{
    internal class TimeoutStatistic : BoxScoreStatistic
    {
        public TimeoutStatistic(int gameActionId, TeamIdDto teamId, GameTime time)
            : base(gameActionId, teamId, time)
        {
        }

        public override void Apply(Model.BoxScore boxScore)
        {
            // no changes to boxscore
        }
    }
}
