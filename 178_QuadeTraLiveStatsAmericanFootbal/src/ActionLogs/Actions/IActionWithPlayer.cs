/*
 * Gives an action a settable player-or-team reference, which implementers read for player ids.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IActionWithPlayer
    {
        PlayerOrTeam PlayerOrTeam { get; set; }
    }
}
