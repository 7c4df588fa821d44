/*
 * Signals an updated ruleset; it carries only the shared fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class RulesetUpdatedEventArgs : BaseEventArgs
{
    public RulesetUpdatedEventArgs(BaseEventArgs baseEventArgs)
        : base(baseEventArgs)
    {
    }
}
