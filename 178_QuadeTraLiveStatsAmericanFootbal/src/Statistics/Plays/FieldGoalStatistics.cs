/*
 * Holds one field goal attempt's result, kick distance, play id and play type, all set through
 * properties after construction with the team and player or team.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class FieldGoalStatistics : BasePlayStatisticsModel
    {
        public FieldGoalResult Result { get; set; }
        public int KickDistance { get; set; }
        public Guid PlayId { get; set; }
        public PlayType PlayType { get; set; }
        public FieldGoalStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
