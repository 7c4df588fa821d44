/*
 * Adds a GamesetScoreResult array to the shared event data, keeping the exact array reference the
 * caller passes.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class EndedGamesetsUpdatedEventArgs : BaseEventArgs
{
    public GamesetScoreResult[] GamesetScoreResult { get; }

    public EndedGamesetsUpdatedEventArgs(
        BaseEventArgs eventArgs,
        GamesetScoreResult[] gamesetScoreResult)
        : base(eventArgs)
    {
        GamesetScoreResult = gamesetScoreResult;
    }
}
