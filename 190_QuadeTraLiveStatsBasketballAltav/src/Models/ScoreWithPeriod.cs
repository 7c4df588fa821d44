/*
 * Pairs a two-team score with the period it belongs to; the period is fixed at construction.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    public class ScoreWithPeriod : Score
    {
        public Period Period { get; }

        public ScoreWithPeriod(Period period)
        {
            this.Period = period;
        }
    }
}
