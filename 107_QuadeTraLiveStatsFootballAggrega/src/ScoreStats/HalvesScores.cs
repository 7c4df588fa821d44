/*
 * Holds per-half score arrays for regular time and extra time, plus an optional shootout score,
 * and derives totals by folding them with Stats.Add. Null marks a total with no entries, and full
 * time falls back to Stats.Zero. The shootout score is never part of these sums.
 */
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.Aggregators.ScoreStats
{
    public sealed class HalvesScores
    {
        public HalvesScores(Stats[] firstPartScores, Stats[] secondPartScores, Stats[] firstExtraPartScores, Stats[] secondExtraPartScores, Stats? penaltyShootoutScore)
        {
            FirstPartScores = firstPartScores;
            SecondPartScores = secondPartScores;
            FirstExtraPartScores = firstExtraPartScores;
            SecondExtraPartScores = secondExtraPartScores;
            PenaltyShootoutScore = penaltyShootoutScore;
        }

        public Stats[] FirstPartScores { get; }
        public Stats[] SecondPartScores{ get; }
        public Stats[] FirstExtraPartScores { get; }
        public Stats[] SecondExtraPartScores { get; }
        public Stats? PenaltyShootoutScore { get; }
        public Stats HalfTimeScore => AddScores(FirstPartScores);
        public IEnumerable<Stats> RegularHalvesScores => FirstPartScores.Concat(SecondPartScores);
        public IEnumerable<Stats> ExtraTimeHalvesScores => FirstExtraPartScores.Concat(SecondExtraPartScores);
        public Stats RegularTimeScore => AddScores(RegularHalvesScores);
        public Stats ExtraTimeScore => AddScores(ExtraTimeHalvesScores);
        /// <summary>
        /// Combines regular and extra time. If neither has any entries, the result is Stats.Zero.
        /// </summary>
        public Stats FullTimeScore => AddScores(RegularTimeScore, ExtraTimeScore) ?? Stats.Zero;

        public HalvesScores ToHalfTimeScores()
        {
            Stats[] emptyScores = Array.Empty<Stats>();
            // Keeps only the first-part scores, so every derived total on the copy reflects just
            // the first half.
            return new HalvesScores(FirstPartScores, emptyScores, emptyScores, emptyScores, null);
        }

        private static Stats? AddScores(IEnumerable<Stats> scores)
        {
            // The null seed makes an empty sequence return null rather than a zero score.
            return scores.Aggregate((Stats?)null, AddScores);
        }

        private static Stats? AddScores(Stats? x, Stats? y)
        {
            // Null acts as an identity: when one side is null, the other is returned unchanged.
            if (x is null && y is null)
            {
                return null;
            }

            if (x is null)
            {
                return y;
            }

            if (y is null)
            {
                return x;
            }

            return x.Add(y.TeamOneStats, y.TeamTwoStats);
        }
    }
}
