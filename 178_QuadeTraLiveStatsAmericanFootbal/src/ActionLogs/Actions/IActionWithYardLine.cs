/*
 * Gives an action a settable YardLine position on the field.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IActionWithYardLine
    {
        YardLine YardLine { get; set; }
    }
}
