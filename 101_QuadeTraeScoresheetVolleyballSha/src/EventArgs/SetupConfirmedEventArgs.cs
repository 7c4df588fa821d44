/*
 * Signals a confirmed setup; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class SetupConfirmedEventArgs : BaseEventArgs
{
    public SetupConfirmedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
