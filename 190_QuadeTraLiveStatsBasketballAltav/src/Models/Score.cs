/*
 * Holds a running two-team score; only code in the same assembly can change either total.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    public class Score
    {
        public int Team1Score { get; internal set; }

        public int Team2Score { get; internal set; }
    }
}
