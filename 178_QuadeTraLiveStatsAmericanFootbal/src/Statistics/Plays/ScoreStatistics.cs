/*
 * Per-play scoring record for one team and player or team: a points change plus an optional,
 * nullable scoring type.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class ScoreStatistics : BasePlayStatisticsModel
    {
        public int ScoreDelta { get; set; }

        public ScoringType? ScoringType { get; set; }

        public ScoreStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        { }
    }
}
