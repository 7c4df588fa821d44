/*
 * Narrows sanction actions by team, outcome, type or what they are given for, and splits them into
 * per-player lists. Each filter returns a new list, so the sanction flagger can chain them to cut
 * the full action log down to one group.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;

public static class Extensions
{
    public static List<SanctionAction> Filter(this IEnumerable<SanctionAction> sanctions, TeamId team)
    {
        return sanctions.Where(x => x.SanctionedTeamId == team)
            .ToList();
    }

    /// <summary>
    /// The outcomes come in as a params array, so one call can match several outcomes at once, for
    /// example Warning and Penalty.
    /// </summary>
    public static List<SanctionAction> Filter(this IEnumerable<SanctionAction> sanctions, params SanctionOutcome?[] outcome)
    {
        return sanctions.Where(x => x.SanctionOutcome.In(outcome))
            .ToList();
    }

    public static List<SanctionAction> Filter(this IEnumerable<SanctionAction> sanctions, SanctionType type)
    {
        return sanctions.Where(x => x.SanctionType == type)
            .ToList();
    }

    public static List<SanctionAction> Filter(this IEnumerable<SanctionAction> sanctions, SanctionFor sanctionFor)
    {
        return sanctions.Where(x => x.SanctionFor == sanctionFor)
            .ToList();
    }

    /// <summary>
    /// Sanctions with equal SanctionedPlayerId share one group. GroupBy keeps the input order, both
    /// between groups and inside each group.
    /// </summary>
    public static List<List<SanctionAction>> GroupByPlayers(this IEnumerable<SanctionAction> sanctions)
    {
        return sanctions.GroupBy(x => x.SanctionedPlayerId)
            .Select(action => action.ToList())
            .ToList();
    }
}
