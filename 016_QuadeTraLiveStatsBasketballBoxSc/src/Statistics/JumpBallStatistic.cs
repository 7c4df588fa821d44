/*
 * Records a jump ball as a game action in the statistics list; applying it leaves every box-score
 * figure unchanged, so it only holds its place in the order.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics
{
    internal class JumpBallStatistic : BoxScoreStatistic
    {
        public JumpBallStatistic(int gameActionId, TeamIdDto teamId, Aggregators.Common.GameTime time)
            : base(gameActionId, teamId, time)
        {
        }

        public override void Apply(Model.BoxScore boxScore)
        {
            // no changes to boxscore
        }
    }
}
