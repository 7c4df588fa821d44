/*
 * Signals updated officials; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class OfficialsUpdatedEventArgs : BaseEventArgs
{
    public OfficialsUpdatedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
