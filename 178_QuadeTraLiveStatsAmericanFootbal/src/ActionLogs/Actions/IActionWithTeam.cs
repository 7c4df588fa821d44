/*
 * Lets callers ask an action for its team; null means no team.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IActionWithTeam
    {
        TeamId? GetTeam();
    }
}
