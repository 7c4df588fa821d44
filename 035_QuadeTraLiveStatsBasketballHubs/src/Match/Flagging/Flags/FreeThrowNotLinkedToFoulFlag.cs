using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    /// <summary>
    /// Represents a flag that marks shots that are free throws as invalid if they are not linked to a foul.
    /// </summary>
    public sealed class FreeThrowNotLinkedToFoulFlag : FlagBase, IFlag
    {
        /// <summary>
        /// Processes the flags for the specified flagsChangedFrom container and updates the matching ActionContainers.
        /// </summary>
        /// <param name="flagsChangedFrom">The container from which the flags changed.</param>
        /// <param name="matchContext">The match context containing actions log and fixture ID.</param>
        /// <param name="updatedContainerIds">The collection to add updated container IDs to.</param>
        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            foreach (var freeThrowContainer in matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id)
                         .OfType<FreeThrowContainerViewModel>()
                         .Where((c) => !c.IsEmpty()))
            {
                // A FoulId of 0 means no linked foul, for example a free-throw sequence entered
                // without its foul.
                bool flag = freeThrowContainer.FoulId == 0;
                // Only the first shot carries the flag, so one marker is shown per sequence.
                ToggleActionFlags(freeThrowContainer.Shot1, flag, FlagViewModel.FreeThrowNotLinkedToFoul(), updatedContainerIds);
            }
        }
    }
}
