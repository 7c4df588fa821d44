/*
 * Carries the Score model alongside the shared event fields; the reference is stored as given and
 * cannot be reassigned.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class ScoreUpdatedEventArgs : BaseEventArgs
{
    public Score Score { get; }

    public ScoreUpdatedEventArgs(BaseEventArgs baseEventArgs, Score score)
        : base(baseEventArgs)
    {
        Score = score;
    }
}
