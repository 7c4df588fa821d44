/*
 * Reads a fixture's scores by fixture id: in-game totals, optionally as of a given action, half
 * scores, tying goals and the penalty shootout. The Try methods report through their bool whether
 * a score was produced, with it in the out parameter; GetPenaltyShootout's result is nullable.
 */
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.Aggregators.ScoreStats
{
    public interface IScoreCalculator
    {
        Stats GetInGameScore(string fixtureId);

        Stats GetInGameScoreAfterAction(string fixtureId, int gameActionId);

        HalvesScores GetHalvesScores(string fixtureId);

        PairedPenaltyShootoutKicks[]? GetPenaltyShootout(string fixtureId);

        bool TryGetPenaltyShootoutScoreAfterKick(string fixtureId, int penaltyShootoutId, out Stats score);

        bool TryGetPenaltyShootoutScoreIncludingOverturnedAfterKick(string fixtureId, int penaltyShootoutId, out Stats score);

        Stats GetPenaltyShootoutScore(string fixtureId);

        ScoringActionWithScore[] GetTyingGoals(string fixtureId);
    }
}
