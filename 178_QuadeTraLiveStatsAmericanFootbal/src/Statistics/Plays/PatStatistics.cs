/*
 * Records a point-after-touchdown attempt by its type and result, both set after construction with
 * the team and player or team.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class PatStatistics : BasePlayStatisticsModel
    {
        public PatType PatType { get; set; }
        public PatResult PatResult { get; set; }

        public PatStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
