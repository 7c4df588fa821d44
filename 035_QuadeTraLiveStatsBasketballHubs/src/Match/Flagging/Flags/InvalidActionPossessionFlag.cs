using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    /// <summary>
    /// This class represents a flag that indicates if a match action has the wrong ball possession.
    /// </summary>
    public sealed class InvalidActionPossessionFlag : FlagBase, IFlag
    {
        /// <summary>
        /// Process the flags for containers affected by a flag change.
        /// </summary>
        /// <param name="flagsChangedFrom">The container from which flags changed.</param>
        /// <param name="matchContext">The match context.</param>
        /// <param name="updatedContainerIds">The collection of updated container IDs.</param>
        public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            foreach (var gameActionContainerViewModel in matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id)
                         .OfType<GameActionContainerViewModel>()
                         .Where((c) => !c.IsEmpty()))
            {
                IPossessionChangingActionContainer? previousContainer = null;

                // Despite its name, prePreviousContainer holds the nearest possession-changing
                // container, and previousContainer holds the one before it. They are passed to
                // HandleFlag in swapped order, where its parameters read them correctly.
                IPossessionChangingActionContainer? prePreviousContainer = matchContext.ActionsLog
                    .GetPreviousContainer<IPossessionChangingActionContainer>(gameActionContainerViewModel.Id);
                if (prePreviousContainer is GameActionContainerViewModel { } prePreviousContainerGameAction)
                    previousContainer = matchContext.ActionsLog
                        .GetPreviousContainer<IPossessionChangingActionContainer>(prePreviousContainerGameAction.Id);

                // The possession check runs only when the nearest possession-changing container is
                // in the same period, overtime matching too, or when the container says some team
                // is in possession. Otherwise the existing flag is left unchanged.
                var flag = gameActionContainerViewModel.GameTime.Period.IsOvertime == prePreviousContainer?.GameTime?.Period.IsOvertime &&
                           gameActionContainerViewModel.GameTime.Period.Number == prePreviousContainer?.GameTime?.Period.Number ||
                           gameActionContainerViewModel.HasFlags(GameActionFlagDto.InvalidBallPossessionForGivenAction);

                if (flag)
                {
                    HandleFlag(gameActionContainerViewModel, prePreviousContainer, previousContainer,
                        updatedContainerIds);
                }
            }
        }

        /// <summary>
        /// Handle the flag for a game action container.
        /// </summary>
        /// <param name="container">The game action container.</param>
        /// <param name="previousContainer">The previous possession changing action container.</param>
        /// <param name="prePreviousContainer">The pre-previous possession changing action container.</param>
        /// <param name="updatedContainerIds">The collection of updated container IDs.</param>
        private static void HandleFlag(GameActionContainerViewModel container, IPossessionChangingActionContainer? previousContainer, IPossessionChangingActionContainer? prePreviousContainer, ISet<int> updatedContainerIds)
        {
            bool flag = false;

            // An action with no recorded possession has ballPossession Unknown, and the comparison
            // below then yields false.
            var (action, ballPossession) = container.GetActionAndBallPossession(previousContainer);

            if (action is not null && previousContainer is not null)
            {
                // Possession after the prior change is worked out from the container before it,
                // and from this container when it also changes possession.
                var previousBallPossession = previousContainer.GetBallPossessionAfterAction(prePreviousContainer, container as IPossessionChangingActionContainer).GetValueOrDefault();
                // Unknown on either side never raises the flag; only two known, differing teams
                // do.
                flag = previousBallPossession != TeamIdDto.Unspecified &&
                       ballPossession != TeamIdDto.Unspecified &&
                       previousBallPossession != ballPossession;
            }

            ToggleActionFlags(action, flag, FlagViewModel.InvalidBallPossessionForGivenAction(), updatedContainerIds);
        }
    }
}
