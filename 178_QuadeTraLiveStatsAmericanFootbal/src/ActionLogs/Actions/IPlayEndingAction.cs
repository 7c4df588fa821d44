/*
 * Lets an action report its type and whether it ends the play for a given play team.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IPlayEndingAction
    {
        ActionType Type { get; }
        bool EndsPlay(TeamId playTeam);
    }
}
