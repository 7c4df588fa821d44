/*
 * Match-level lifecycle events for start, end and finalization, each raised from the triggering
 * event plus the rebootstrapping flag.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IMatchEvents
{
    event EventHandler<MatchStartedEventArgs> MatchStarted;
    event EventHandler<MatchEndedEventArgs> MatchEnded;
    /// <summary>
    /// Finalization uses the plain BaseEventArgs rather than a dedicated args type.
    /// </summary>
    event EventHandler<BaseEventArgs> MatchFinalized;

    void RaiseMatchStarted(VolleyballEvent @event, bool isRebootstrapping);
    void RaiseMatchEnded(VolleyballEvent @event, bool isRebootstrapping);
    void RaiseMatchFinalized(VolleyballEvent @event, bool isRebootstrapping);
}
