/*
 * Exposes an event with both teams' substitution counts, and a raise method taking those counts
 * with the triggering event and rebootstrapping flag.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface ISubstitutionEvents
{
    event EventHandler<SubstitutionCountUpdatedEventArgs> SubstitutionCountUpdated;

    void RaiseSubstitutionCountUpdated(VolleyballEvent @event, bool isRebootstrapping, int teamOneSubstitutionCount, int teamTwoSubstitutionCount);
}
