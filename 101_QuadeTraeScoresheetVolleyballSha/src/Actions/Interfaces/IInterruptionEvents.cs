/*
 * Exposes a single game-interrupted event and its raise method, which takes the triggering event
 * and the rebootstrapping flag.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IInterruptionEvents
{
    event EventHandler<InterruptedGameEventArgs> GameInterrupted;

    void RaiseGameInterrupted(VolleyballEvent @event, bool isRebootstrapping);
}
