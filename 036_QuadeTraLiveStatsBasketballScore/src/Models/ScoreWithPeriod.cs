/*
 * A Score tagged with the period it covers; the period is fixed at construction.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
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
