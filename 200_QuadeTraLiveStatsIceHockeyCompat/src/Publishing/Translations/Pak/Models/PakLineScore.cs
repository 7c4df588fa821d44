/*
 * Builds the line-score block. For each team it counts goals plus penalty shots in each of periods
 * 1 to 6, then sums those six slots into the team's total.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class PakLineScore
    {
        public string Header { get; }

        public int HomeTeamTotalScore { get; }

        public int[] HomeTeamScorePerPeriod { get; }


        public int AwayTeamTotalScore { get; }

        public int[] AwayTeamScorePerPeriod { get; }

        public PakLineScore(IReadOnlyList<AggregatedGoal> goals, IReadOnlyList<AggregatedPenaltyShot> penaltyShots)
        {
            Header = "LINESCOR";

            HomeTeamScorePerPeriod = GetTeamScorePerPeriod(goals, penaltyShots, TeamAdvantage.Home);
            AwayTeamScorePerPeriod = GetTeamScorePerPeriod(goals, penaltyShots, TeamAdvantage.Away);

            HomeTeamTotalScore = HomeTeamScorePerPeriod.Sum();
            AwayTeamTotalScore = AwayTeamScorePerPeriod.Sum();
        }

        private static int[] GetTeamScorePerPeriod(IReadOnlyList<AggregatedGoal> goals,
            IReadOnlyList<AggregatedPenaltyShot> penaltyShots,
            TeamAdvantage teamAdvantage)
        {
            // Six fixed slots hold period sequence numbers 1 through 6. An entry with any other
            // period number is not counted anywhere, so it is missing from the total as well.
            var teamScorePerPeriod = new int[6];

            for (var i = 0; i < teamScorePerPeriod.Length; i++)
            {
                var periodSequenceNumber = i + 1;

                // Each slot scans both lists, and every penalty-shot entry for the team counts as
                // one. Example: home goals in periods 1 and 3 plus a home penalty shot in period 3
                // give [1,0,2,0,0,0] and a home total of 3.
                var score = goals.Count(x => x.PeriodSequenceNumber == periodSequenceNumber
                                             && x.TeamAdvantage == teamAdvantage)
                            + penaltyShots.Count(x => x.PeriodSequenceNumber == periodSequenceNumber
                                                      && x.TeamAdvantage == teamAdvantage);

                teamScorePerPeriod[i] = score;
            }

            return teamScorePerPeriod;
        }
    }
}
