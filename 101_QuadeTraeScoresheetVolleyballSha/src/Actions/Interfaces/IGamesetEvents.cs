/*
 * Events for a set's lifecycle (initialized, started, ended and confirmed), each with a raise
 * method carrying only the triggering event and rebootstrapping flag.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IGamesetEvents
{
    event EventHandler<GamesetInitializedEventArgs> GamesetInitialized;
    event EventHandler<GamesetStartedEventArgs> GamesetStarted;
    event EventHandler<GamesetEndedEventArgs> GamesetEnded;
    event EventHandler<GamesetConfirmedEventArgs> GamesetConfirmed;

    /// <summary>
    /// The interface itself does not enforce any calling order among these raises.
    /// </summary>
    void RaiseGamesetInitialized(VolleyballEvent @event, bool isRebootstrapping);
    void RaiseGamesetStarted(VolleyballEvent @event, bool isRebootstrapping);
    void RaiseGamesetEnded(VolleyballEvent @event, bool isRebootstrapping);
    void RaiseGamesetConfirmed(VolleyballEvent @event, bool isRebootstrapping);
}
