/*
 * Signals a started match; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class MatchStartedEventArgs : BaseEventArgs
{
    public MatchStartedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
