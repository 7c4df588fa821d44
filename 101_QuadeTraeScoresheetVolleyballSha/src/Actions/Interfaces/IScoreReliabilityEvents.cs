/*
 * Exposes one event signalling a change in score reliability, raised with only the triggering
 * event and rebootstrapping flag.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IScoreReliabilityEvents
{
    event EventHandler<ScoreReliabilityChangedEventArgs> ScoreReliabilityChanged;

    void RaiseScoreReliabilityChanged(VolleyballEvent @event, bool isRebootstrapping);
}
