using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;

/// <summary>
/// Represents a flag that determines if the team of the first shot in each FT sequence is invalid.
/// </summary>
public sealed class InvalidFreeThrowTeamFlag : FlagBase, IFlag
{
    /// <summary>
    /// Processes the flags for containers in the match context based on the flag changes.
    /// </summary>
    /// <param name="flagsChangedFrom">The container from which the flags changed.</param>
    /// <param name="matchContext">The match context containing the actions log and other details.</param>
    /// <param name="updatedContainerIds">The set of container IDs that have been updated.</param>
    public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
    {
        foreach (var container in matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id)
                     .OfType<FreeThrowContainerViewModel>()
                     .Where((c) => !c.IsEmpty()))
        {
            // A free throw shot by the team that committed the foul is invalid. When Foul is null,
            // the flag is raised only if Shot1.TeamId is also null.
            bool flag = container.Foul?.TeamId == container.Shot1.TeamId;
            ToggleActionFlags(container.Shot1, flag, FlagViewModel.InvalidFreeThrowTeam(), updatedContainerIds);
        }
    }
}
