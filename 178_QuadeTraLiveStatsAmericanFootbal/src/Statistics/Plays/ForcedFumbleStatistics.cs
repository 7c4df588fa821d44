/*
 * Marks a forced fumble; it adds no fields and hands the team and player or team to its base.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class ForcedFumbleStatistics : BasePlayStatisticsModel
    {
        public ForcedFumbleStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
