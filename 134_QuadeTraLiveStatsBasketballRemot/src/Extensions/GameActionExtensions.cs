using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using static QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions.AwardedFreeThrowsEnumExtensions;


namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;

/// <summary>
/// Provides extension methods for <see cref="GameAction"/> instances.
/// </summary>
public static class GameActionExtensions
{
    /// <summary>
    /// Resolves the Unique Event Identifier (UefId) for the given game action.
    /// </summary>
    /// <param name="gameAction">The game action to resolve the UefId for.</param>
    /// <param name="teamIdOverride">An optional team Id to override the team Id in the game action, useful in substitutions.</param>
    /// <returns>The resolved UefId as a string.</returns>
    public static string ResolveUefId(this GameAction gameAction, TeamIdDto? teamIdOverride = null)
    {
        // Substitutions are keyed by their group id and participations by their own id, each with
        // a team suffix, so the same group or participation gives a distinct identifier for each
        // team. When teamIdOverride is given it replaces the action's own team, which lets one
        // substitution group produce one identifier per side. For example, group 7 with team
        // override 2 gives "7_2". Every other action uses its plain Id, with no suffix, so a team
        // override is ignored for those actions. Changing this format changes the identifiers sent
        // on the feed, so events already published would no longer match the ones sent after the
        // change.
        return gameAction switch
        {
            SubstitutionModel sub => $"{sub.SubstitutionGroupId}_{teamIdOverride ?? sub.TeamId}",
            ParticipationModel participation => $"{participation.Id}_{teamIdOverride ?? participation.TeamId}",
            _ => gameAction.Id.ToString()
        };
    }
}
