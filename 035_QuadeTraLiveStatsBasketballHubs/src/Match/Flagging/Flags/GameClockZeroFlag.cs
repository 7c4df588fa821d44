/*
 * Checks the period clock of shot, turnover, timeout, jump-ball and substitution containers and
 * keeps a game-clock-zero flag on each container's master action only while that clock reads
 * exactly zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    /// <summary>
    /// Represents a flag that indicates whether the game clock is at zero.
    /// </summary>
    public sealed class GameClockZeroFlag : FlagBase, IFlag
    {
        /// <summary>
        /// An array of types to validate.
        /// </summary>
        private readonly Type[] _validatableTypes =
        [
            typeof(ShotContainerViewModel),
            typeof(TurnoverContainerViewModel),
            typeof(TimeOutContainerViewModel),
            typeof(JumpBallSituationContainerViewModel),
            typeof(SubstitutionsContainerViewModel)
        ];

        /// <inheritdoc/>
        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext,
            ISet<int> updatedContainerIds)
        {
            // Enumeration starts at the changed container, so containers logged before it keep
            // whatever flags they already have.
            foreach (GameActionContainerViewModel container in matchContext.ActionsLog
                         .EnumerateFrom(flagsChangedFrom.Id)
                         .OfType<GameActionContainerViewModel>()
                         .Where((c) => c.GetType().In(_validatableTypes)))
            {
                // The flag is added when the period time equals TimeSpan.Zero and removed
                // otherwise; for example, 0:00 adds it and 0:01 removes it, and the container id
                // is recorded only when the flags actually change.
                ToggleActionFlags(
                    container.GetMasterAction(),
                    container.GameTime.PeriodTime.Time == TimeSpan.Zero,
                    FlagViewModel.GameClockZero(),
                    updatedContainerIds);
            }
        }
    }
}
