/*
 * Marks actions whose period time compares lower than that of the game action container before
 * them, within the same period. Non-empty game action containers are walked from the changed
 * container to the end of the log. The one before the changed container seeds the comparison, and
 * each container then becomes the reference for the next. Every action gets the flag set or
 * cleared, so re-running from an earlier point also removes stale flags.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    public sealed class AheadOfPreviousGameActionFlag : FlagBase, IFlag
    {
        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            var containers = matchContext.ActionsLog
                .EnumerateFrom(flagsChangedFrom.Id)
                .OfType<GameActionContainerViewModel>()
                .Where(c => !c.IsEmpty());

            // Seeds the comparison with the container logged before the changed one, so the first
            // container checked is still measured against earlier history.
            var previousContainer = matchContext.ActionsLog.FindPreviousContainer<GameActionContainerViewModel>(flagsChangedFrom.Id);

            foreach (var container in containers)
            {
                // A missing previous container or a null game time leaves the reference null,
                // which clears the flag on every action in this container.
                HandleFlag(container, previousContainer?.GameTime?.PeriodTime, updatedContainerIds);
                // The reference moves on to each container in turn, whether or not any of its
                // actions were flagged.
                previousContainer = container;
            }
        }

        private static void HandleFlag(GameActionContainerViewModel container, PeriodTime previousContainerLatestTime, ISet<int> updatedContainerIds)
        {
            foreach (var action in container.GetActions())
            {
                var actionPeriodTime = action.InGameTime.PeriodTime;

                // Actions in a different period from the reference are never flagged, and an equal
                // time does not count, since CompareTo must be strictly below zero.
                var isInFuture = previousContainerLatestTime != null && actionPeriodTime.Period.Equals(previousContainerLatestTime.Period) && actionPeriodTime.CompareTo(previousContainerLatestTime) < 0;
                // The result for every action goes to ToggleActionFlags along with the flag value,
                // so both setting and clearing happen in this one call.
                ToggleActionFlags(action, isInFuture, FlagViewModel.AheadOfPreviousGameAction(), updatedContainerIds);
            }
        }
    }
}
