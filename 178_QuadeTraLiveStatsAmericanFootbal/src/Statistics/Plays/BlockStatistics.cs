/*
 * Records a block; it adds no data and passes the team and player or team to its base.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class BlockStatistics : BasePlayStatisticsModel
    {
        public BlockStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
