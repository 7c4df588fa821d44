/*
 * Game-timed statistic that updates plus-minus values in a box score, given the players on court.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public interface IPlusMinusAffectingStatistic
    {
        public GameTime Time { get; set; }

        void UpdatePlusMinus(Model.BoxScore boxScore, PlayersOnCourt playersOnCourt);
    }
}
