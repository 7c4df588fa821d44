/*
 * Signals a change in score reliability; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class ScoreReliabilityChangedEventArgs : BaseEventArgs
{
    public ScoreReliabilityChangedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
