/*
 * Describes actions with a primary tackler as player-or-team, plus an optional second tackler id.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IActionWithTacklers
    {
        PlayerOrTeam Tackler { get; set; }
        long? SecondTacklerId { get; set; }
    }
}
