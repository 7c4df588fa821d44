/*
 * Per-team scoring figures: the biggest run with the score when it happened, the biggest lead, and
 * time spent leading. Both scores start at 0–0, so the first margin above zero replaces the stored
 * lead.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    public class TeamScoringStatistics
    {
        public TeamIdDto TeamId { get; }

        public int BiggestRunPoints { get; internal set; }

        public Score BiggestRunScore { get; internal set; }

        public Score BiggestLead { get; internal set; }

        public TimeSpan TimeWithLead { get; internal set; }

        public TeamScoringStatistics(TeamIdDto teamId)
        {
            this.TeamId = teamId;
            this.BiggestLead = new Score();
            this.BiggestRunScore = new Score();
        }

        /// <summary>
        /// Compares absolute margins, so a lead held by either side qualifies. Example: stored
        /// 50–42 (8) against a current 60–49 (11) is replaced; against 40–48 (8) it is kept,
        /// because the test is strict.
        /// </summary>
        internal void UpdateBiggestLead(Score currentScore)
        {
            var currentLead = Math.Abs(this.BiggestLead.Team1Score - this.BiggestLead.Team2Score);
            if (Math.Abs(currentScore.Team1Score - currentScore.Team2Score) > currentLead)
            {
                this.BiggestLead = new Score
                {
                    Team1Score = currentScore.Team1Score,
                    Team2Score = currentScore.Team2Score
                };
            }
        }
    }
}
