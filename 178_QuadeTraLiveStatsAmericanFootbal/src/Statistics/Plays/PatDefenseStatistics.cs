/*
 * Records a defensive play during a point after touchdown: the defense type, the resulting PAT
 * outcome and the yards covered when scoring.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class PatDefenseStatistics : BasePlayStatisticsModel
    {
        public PatDefenseType PatDefenseType { get; set; }
        public PatResult PatResult { get; set; }
        public int ScoringYards { get; set; }
        public PatDefenseStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
