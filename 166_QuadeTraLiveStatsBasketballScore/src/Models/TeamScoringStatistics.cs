using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    public class TeamScoringStatistics
    {
        public TeamIdDto TeamId { get; }
        public int BiggestRunPoints { get; internal set; }
        public Score BiggestRunScore { get; internal set; }

        /// <summary>
        /// Time biggest run happened
        /// </summary>
        public PeriodTime BiggestRunTime { get; set; }
        public Score BiggestLead { get; internal set; }

        /// <summary>
        /// Time biggest lead happened
        /// </summary>
        public PeriodTime BiggestLeadTime { get; set; }

        /// <summary>
        /// Calculated time is 1 sec larger that should be in some corner cases.
        /// Kept for back compatibility for cases when <see cref="TimeWithLead"/> tally
        /// is expected to be 0.
        /// Use <see cref="TimeWithLeadRounded"/>
        /// </summary>
        [System.Obsolete("Deprecated. Use " + nameof(TimeWithLeadRounded))]
        public TimeSpan TimeWithLead { get; internal set; }

        /// <summary>
        /// Correct value for time with lead.
        /// </summary>
        public TimeSpan TimeWithLeadRounded { get; internal set; }
        
        public PeriodTime LastFieldGoal { get; internal set; }

        /// <summary>
        /// Without game rules both times default to period 0 with zero length.
        /// </summary>
        public TeamScoringStatistics(TeamIdDto teamId, GameRulesInfoDto gameRules)
        {
            TeamId = teamId;
            BiggestLead = new Score();
            BiggestRunScore = new Score();

            if (gameRules != null)
            {
                BiggestRunTime = new PeriodTime(1, false, gameRules.PeriodLength);
                BiggestLeadTime = new PeriodTime(1, false, gameRules.PeriodLength);
            }
            else //for tests
            {
                BiggestLeadTime = new PeriodTime(0, false, TimeSpan.Zero);
                BiggestRunTime = new PeriodTime(0, false, TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Compares the absolute margin, so this does not check which side is ahead; the caller
        /// only calls it for the leading team.
        /// </summary>
        internal void UpdateBiggestLead(Score currentScore, GameTime gameTime)
        {
            var lead = Math.Abs(BiggestLead.Team1Score - BiggestLead.Team2Score);
            // Strictly greater keeps the first time a given margin was reached.
            if (Math.Abs(currentScore.Team1Score - currentScore.Team2Score) > lead)
            {
                this.BiggestLead = new Score
                {
                    Team1Score = currentScore.Team1Score,
                    Team2Score = currentScore.Team2Score
                };
                BiggestLeadTime = gameTime.PeriodTime;
            }
        }
    }
}
