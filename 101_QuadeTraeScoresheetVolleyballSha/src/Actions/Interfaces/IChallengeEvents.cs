/*
 * Exposes an event carrying both teams' challenge counts, and a raise method that takes the
 * triggering event and a rebootstrapping flag.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IChallengeEvents
{
    event EventHandler<EventArgs.ChallengeCountUpdatedEventArgs> ChallengeCountUpdated;

    void RaiseChallengeCountUpdated(VolleyballEvent @event, bool isRebootstrapping, int teamOneChallengeCount, int teamTwoChallengeCount);
}
