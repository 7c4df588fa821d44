/*
 * Turns an optional season statistics record into per-game averages and percentages for a player
 * or team. With no record every value stays null; percentages are copied unchanged, while totals
 * go through GetStatsPerGame, which reads GamesPlayed, so that property must be assigned before
 * them.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.StartList
{
    public class Statistics
    {
        public int? GamesPlayed { get; }

        public decimal? PointsPerGame { get; }

        public decimal? PlusMinus { get; }

        public decimal? FieldGoalsPercentage { get; }

        public decimal? ThreePointsPercentage { get; }

        public decimal? FreeThrowsPercentage { get; }

        public decimal? ReboundsPerGame { get; }

        public decimal? AssistsPerGame { get; }

        public decimal? MinnutesPerGame { get; }

        public Statistics(CompetitionStatistics dwhStats)
        {
            if (dwhStats != null)
            {
                GamesPlayed = dwhStats.SGames;
                PointsPerGame = GetStatsPerGame(dwhStats.SPoints);
                PlusMinus = GetStatsPerGame(dwhStats.SPlusMinusPoints);
                FieldGoalsPercentage = dwhStats.SFieldGoalsPercentage;
                ThreePointsPercentage = dwhStats.SThreePointersPercentage;
                FreeThrowsPercentage = dwhStats.SFreeThrowsPercentage;
                ReboundsPerGame = GetStatsPerGame(dwhStats.SReboundsTotal);
                AssistsPerGame = GetStatsPerGame(dwhStats.SAssists);
                MinnutesPerGame = GetStatsPerGame(dwhStats.SMinutes);
            }
        }

        private decimal? GetStatsPerGame(int statistic)
        {
            if (GamesPlayed == null)
            {
                // Without a games count the total is returned unchanged.
                return statistic;
            }

            // A zero games count divides by one so the total passes through, e.g. 40 points over 0
            // games gives 40, and over 8 games gives 5.
            return (decimal) statistic / (GamesPlayed != 0 ? GamesPlayed : 1) ?? 0;
        }

        private decimal? GetStatsPerGame(decimal statistic)
        {
            if (GamesPlayed == null)
            {
                return statistic;
            }

            // The same rule applies to decimal totals.
            return statistic / (GamesPlayed != 0 ? GamesPlayed : 1);
        }
    }
}
