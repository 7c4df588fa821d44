using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    public class ScoringStatistics
    {
        public TeamScoringStatistics Team1 { get; }
        public TeamScoringStatistics Team2 { get; }
        public int LeadChangesCount { get; internal set; }
        public int TimesTiedCount { get; internal set; }

        /// <summary>
        /// Calculated time is 1 sec larger that should be.
        /// Kept for back compatibility.
        /// Use <see cref="TimeTiedRounded"/>
        /// </summary>
        [System.Obsolete("Deprecated. Use " + nameof(TimeTiedRounded))]
        public TimeSpan TimeTied { get; internal set; }

        /// <summary>
        /// Correct value for time tied.
        /// </summary>
        public TimeSpan TimeTiedRounded { get; internal set; }

        public ScoringStatistics(GameRulesInfoDto gameRules)
        {
            Team1 = new TeamScoringStatistics(TeamIdDto.Team1, gameRules);
            Team2 = new TeamScoringStatistics(TeamIdDto.Team2, gameRules);
        }

        /// <summary>
        /// A run is recorded only if it is strictly larger, so the first run of a given size is the
        /// one kept.
        /// </summary>
        internal void TryUpdateBiggestScoringRun(TeamIdDto teamId, int scoringRun, Score score, GameTime gameTime)
        {
            // A tie (Unspecified) is not a scoring team, so it has no run to record.
            if (teamId == TeamIdDto.Unspecified)
            {
                return;
            }

            var stats = teamId == TeamIdDto.Team1 ? Team1 : Team2;
            if (stats.BiggestRunPoints < scoringRun)
            {
                stats.BiggestRunPoints = scoringRun;
                // Copies the score because the caller keeps changing the Score passed in.
                stats.BiggestRunScore = new Score
                {
                    Team1Score = score.Team1Score,
                    Team2Score = score.Team2Score
                };
                stats.BiggestRunTime = gameTime.PeriodTime;
            }
        }
    }
}
