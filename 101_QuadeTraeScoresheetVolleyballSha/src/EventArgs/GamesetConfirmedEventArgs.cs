/*
 * Signals a confirmed game set; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GamesetConfirmedEventArgs : BaseEventArgs
{
    public GamesetConfirmedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
