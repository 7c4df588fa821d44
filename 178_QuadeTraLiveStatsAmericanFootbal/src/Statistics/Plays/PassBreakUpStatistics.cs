/*
 * Marks a pass break-up; it carries no extra data and passes the team and player or team to its
 * base.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class PassBreakUpStatistics : BasePlayStatisticsModel
    {
        public PassBreakUpStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
