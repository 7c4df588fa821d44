/*
 * Pairs a team's point change with the period it happened in. Period and team are fixed at
 * construction, while ScoreDelta can be changed later.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models
{
    public class ScoreWithPeriod
    {
        public Period Period { get; }

        public TeamId TeamId { get; }

        public int ScoreDelta { get; set; }

        public ScoreWithPeriod(Period period, TeamId teamId, int scoreDelta)
        {
            this.Period = period;
            this.TeamId = teamId;
            this.ScoreDelta = scoreDelta;
        }
    }
}
