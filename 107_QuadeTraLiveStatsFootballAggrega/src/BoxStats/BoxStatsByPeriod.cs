/*
 * Pairs a match phase with its box statistics; both are set once in the constructor and are
 * read-only afterwards.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.BoxStats
{
    using DomainModels = Domain.Events;

    public class BoxStatsByPeriod
    {
        public BoxStatsByPeriod(Phase phase, BoxStats boxStats) {
            this.Phase = phase;
            this.BoxStats = boxStats;
        }

        public Phase Phase { get; }

        public BoxStats BoxStats { get; }
    }
}
