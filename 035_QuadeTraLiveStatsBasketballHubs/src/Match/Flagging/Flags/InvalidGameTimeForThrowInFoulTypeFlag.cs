using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    /// <summary>
    /// Represents a flag for throw in fouls that occur more than two minutes before the period end.
    /// </summary>
    public sealed class InvalidGameTimeForThrowInFoulTypeFlag : FlagBase, IFlag
    {
        /// <summary>
        /// Represents the constant value for the minimum number of minutes left until the end of the period to allow a throw-in.
        /// </summary>
        private const short MinutesTillPeriodEndWhenThrowInIsAllowed = 2;

        /// <summary>
        /// Processes the flag for the specified match context.
        /// </summary>
        /// <param name="changedActionContainer">The container from which the flags changed.</param>
        /// <param name="matchContext">The match context.</param>
        /// <param name="updatedContainerIds">The collection of updated container IDs.</param>
        public void FlagContainers(ActionContainerViewModel changedActionContainer, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            // Only the container that changed is checked, not the rest of the log, because this
            // rule depends on nothing but the foul's own time.
            if (changedActionContainer is not FoulContainerViewModel container)
            {
                return;
            }

            var isThrowInFoul = container.Foul.Subtype == FoulSubtype.ThrowIn;
            // PeriodTime is the time left in the period. For example, 2:01 left raises the flag,
            // while exactly 2:00 does not.
            var timeTillEndPeriodIsMoreThanTwoMinutes =
                container.GameTime.PeriodTime.Time > TimeSpan.FromMinutes(MinutesTillPeriodEndWhenThrowInIsAllowed);
            var shouldBeFlagged = isThrowInFoul && timeTillEndPeriodIsMoreThanTwoMinutes;

            ToggleActionFlags(
                container.Foul,
                shouldBeFlagged,
                FlagViewModel.InvalidGameTimeForThrowInFoulType(MinutesTillPeriodEndWhenThrowInIsAllowed),
                updatedContainerIds);
        }
    }
}
