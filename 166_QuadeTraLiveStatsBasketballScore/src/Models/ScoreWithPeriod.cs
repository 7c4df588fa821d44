/*
 * Team scores tagged with the period they belong to, which is fixed at construction.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    public class ScoreWithPeriod : Score
    {
        public Period Period { get; }

        public ScoreWithPeriod(Period period)
        {
            Period = period;
        }
    }
}
