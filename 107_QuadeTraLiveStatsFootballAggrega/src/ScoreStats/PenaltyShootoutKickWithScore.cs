/*
 * Immutable pairing of a penalty shootout kick with the match score as it stood right after that
 * kick.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.Aggregators.ScoreStats
{
    public sealed class PenaltyShootoutKickWithScore
    {
        public PenaltyShootoutKickWithScore(PenaltyShootoutKick penaltyKick, Stats score)
        {
            PenaltyKick = penaltyKick;
            ScoreAfterKick = score;
        }

        public PenaltyShootoutKick PenaltyKick { get; }
        public Stats ScoreAfterKick { get; }
    }
}
