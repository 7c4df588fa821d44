/*
 * Counters for one team or one player, built up from game actions.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model
{
    internal class StatsSummary
    {
        public int PointsCount { get; set; }
        public int AssistsCount { get; set; }
        public int BlocksCount { get; set; }
        public int ReboundsCount { get; set; }
        public int FoulsCount { get; set; }
        public int FoulOnsCount { get; set; }
        public int TurnoversCount { get; set; }
        public int StealsCount { get; set; }

        /// <summary>
        /// MemberwiseClone copies every counter, and since all of them are ints the clone is fully
        /// independent of the original.
        /// </summary>
        public StatsSummary Clone()
        {
            return (StatsSummary)MemberwiseClone();
        }

        /// <summary>
        /// Adds each counter of the other summary to this one, and a null argument leaves this
        /// summary unchanged. For example, adding a foul's {FoulsCount = 1} to a summary with
        /// FoulsCount 3 gives 4.
        /// </summary>
        public void AddFrom (StatsSummary otherSummary)
        {
            if (otherSummary == null)
            {
                return;
            }

            PointsCount += otherSummary.PointsCount;
            AssistsCount += otherSummary.AssistsCount;
            BlocksCount += otherSummary.BlocksCount;
            ReboundsCount += otherSummary.ReboundsCount;
            FoulsCount += otherSummary.FoulsCount;
            FoulOnsCount += otherSummary.FoulOnsCount;
            TurnoversCount += otherSummary.TurnoversCount;
            StealsCount += otherSummary.StealsCount;
        }
    }
}
