/*
 * Exposes the team whose end zone an action concerns, read-only.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IActionWithEndZone
    {
        TeamId EndZone { get; }
    }
}
