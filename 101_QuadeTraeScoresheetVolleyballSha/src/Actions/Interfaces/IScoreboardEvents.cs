/*
 * Events for the live score and for the list of finished set results.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IScoreboardEvents
{
    event EventHandler<ScoreUpdatedEventArgs> ScoreboardUpdated;
    event EventHandler<EndedGamesetsUpdatedEventArgs> EndedGamesetsUpdated;

    /// <summary>
    /// Two overloads: one takes the triggering event and flag, the other reuses existing event
    /// args.
    /// </summary>
    void RaiseScoreboardUpdated(VolleyballEvent @event, bool isRebootstrapping, Score score);
    void RaiseScoreboardUpdated(BaseEventArgs eventArgs, Score score);
    /// <summary>
    /// Takes the full array of ended set results at once.
    /// </summary>
    void RaiseEndedGamesetsUpdated(BaseEventArgs eventArgs, GamesetScoreResult[] gamesetScoreResult);
}
