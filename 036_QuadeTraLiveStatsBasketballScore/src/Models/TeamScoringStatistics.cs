/*
 * Per-team scoring statistics. The constructor starts the biggest lead and the biggest run at 0–0.
 * When rules are known, their times are set to period 1 with the rules' period length; otherwise
 * they are set to period 0 with zero time. UpdateBiggestLead replaces the stored lead whenever the
 * current margin is larger.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    public class TeamScoringStatistics
    {
        public TeamIdDto TeamId { get; }
        public int BiggestRunPoints { get; internal set; }
        public Score BiggestRunScore { get; internal set; }
        public PeriodTime BiggestRunTime { get; set; }
        public Score BiggestLead { get; internal set; }
        public PeriodTime BiggestLeadTime { get; set; }
        public int TimesTied { get; set; }
        public int TimesLead { get; set; }
        public TimeSpan TimeWithLead { get; internal set; }
        public TimeSpan TimeWithLeadRounded { get; internal set; }
        public PeriodTime LastFieldGoal { get; internal set; }

        public TeamScoringStatistics(TeamIdDto teamId, GameRulesInfoDto gameRules)
        {
            TeamId = teamId;
            BiggestLead = new Score();
            BiggestRunScore = new Score();

            // Null rules give placeholder times of period 0 with a zero length instead of
            // throwing.
            if (gameRules != null)
            {
                BiggestRunTime = new PeriodTime(1, false, gameRules.PeriodLength);
                BiggestLeadTime = new PeriodTime(1, false, gameRules.PeriodLength);
            }
            else
            {
                BiggestLeadTime = new PeriodTime(0, false, TimeSpan.Zero);
                BiggestRunTime = new PeriodTime(0, false, TimeSpan.Zero);
            }
        }

        internal void UpdateBiggestLead(Score currentScore, GameTime gameTime)
        {
            // Compares absolute margins, so a lead by either side counts. A stored 10–4 (margin 6)
            // is replaced by a current 20–27 (margin 7), but not by 20–26 (margin 6).
            var currentLead = Math.Abs(BiggestLead.Team1Score - BiggestLead.Team2Score);
            if (Math.Abs(currentScore.Team1Score - currentScore.Team2Score) > currentLead)
            {
                // Copies the score so the caller's running Score can keep changing.
                BiggestLead = new Score { Team1Score = currentScore.Team1Score, Team2Score = currentScore.Team2Score };
                BiggestLeadTime = gameTime.PeriodTime;
            }
        }
    }
}
