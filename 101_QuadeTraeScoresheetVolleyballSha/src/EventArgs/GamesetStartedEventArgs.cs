/*
 * Signals a started game set; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GamesetStartedEventArgs : BaseEventArgs
{
    public GamesetStartedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
