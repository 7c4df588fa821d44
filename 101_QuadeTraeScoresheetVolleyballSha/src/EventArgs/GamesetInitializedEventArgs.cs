/*
 * Signals an initialised game set; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GamesetInitializedEventArgs : BaseEventArgs
{
    public GamesetInitializedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
