/*
 * Signals an interrupted game; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class InterruptedGameEventArgs : BaseEventArgs
{
    public InterruptedGameEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
