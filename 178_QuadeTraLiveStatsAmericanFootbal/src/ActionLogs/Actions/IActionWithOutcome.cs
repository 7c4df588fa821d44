/*
 * Lets an action carry an optional, settable action type as its outcome.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IActionWithOutcome
    {
        ActionType? Outcome { get; set; }
    }
}
