/*
 * Per-fixture aggregated state that records how the match finished; it is read when a completion
 * event arrives.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    public sealed class ExistingGamesValue : AggregatedValueBase
    {
        public FinishStateDto MatchFinish { get; set; }
    }
}
