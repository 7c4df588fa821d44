/*
 * Builds a box score for a match in total and per period. Each statistic passed to ApplyStatistic
 * is applied first to Total and then to the box score for its period. A period's box score is
 * created on first use from copies of the player lists, so each period counts from zero, apart
 * from Total.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model
{
    public class AdvancedBoxScore
    {
        private readonly PlayerEntry[] team1Players;
        private readonly PlayerEntry[] team2Players;

        public bool CombineOvertimes { get; }

        public BoxScore Total { get; internal set; }

        public Dictionary<Period, BoxScore> PeriodBoxScores { get; }

        public AdvancedBoxScore(PlayerEntry[] team1Players, PlayerEntry[] team2Players, bool combineOvertimes)
        {
            this.team1Players = team1Players;
            this.team2Players = team2Players;
            CombineOvertimes = combineOvertimes;
            Total = new BoxScore(team1Players, team2Players);
            PeriodBoxScores = new Dictionary<Period, BoxScore>();
        }

        internal void ApplyStatistic(BoxScoreStatistic statistic)
        {
            statistic.Apply(Total);

            // When overtimes are combined, every overtime statistic uses the key new Period(-1,
            // true) instead of its own period; otherwise the statistic's period is the key.
            var period = statistic.Time.PeriodTime.Period.IsOvertime && CombineOvertimes ? new Period(-1, true) : statistic.Time.PeriodTime.Period;
            if (!PeriodBoxScores.TryGetValue(period, out var boxScore))
            {
                // The copy constructor carries identity and starter flags but no counters, so a
                // new period's players start with empty statistics.
                boxScore = new BoxScore(team1Players.Select(p => new PlayerEntry(p)).ToArray(), team2Players.Select(p => new PlayerEntry(p)).ToArray());
                PeriodBoxScores.Add(period, boxScore);
            }

            statistic.Apply(boxScore);
        }
    }
}
