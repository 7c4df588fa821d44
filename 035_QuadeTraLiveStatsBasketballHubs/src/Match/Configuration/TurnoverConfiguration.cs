/*
 * Holds the turnover subtypes allowed for players and for teams, as read-only collections.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

public class TurnoverConfiguration
{
    public IReadOnlyCollection<TurnoverSubtype> PersonalTurnovers { get; }
    public IReadOnlyCollection<TurnoverSubtype> TeamTurnovers { get; }

    public TurnoverConfiguration(
        IEnumerable<TurnoverSubtype> personalTurnovers,
        IEnumerable<TurnoverSubtype> teamTurnovers)
    {
        // ToArray takes a snapshot of each sequence, so later changes to the source are not seen.
        // A null argument throws ArgumentNullException.
        PersonalTurnovers = personalTurnovers.ToArray();
        TeamTurnovers = teamTurnovers.ToArray();
    }
}
