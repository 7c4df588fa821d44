/*
 * Records a team timeout as a statistic that changes nothing when applied, so it passes through
 * box-score processing without altering any count.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class TimeoutStatistic : BoxScoreStatistic
    {
        public TimeoutStatistic(int gameActionId, TeamIdDto teamId, GameTime time)
            : base(gameActionId, teamId, time)
        {
        }

        public override void Apply(Model.BoxScore boxScore)
        {
        }
    }
}
