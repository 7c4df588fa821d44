using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue
    {
        /// <summary>
        /// Free throws for a foul linked to a fighting foul go just after that fighting sequence.
        /// Any other free throws are appended at the end.
        /// </summary>
        private void AddFreeThrowContainer(FreeThrowContainerViewModel freeThrowContainer)
        {
            var target = GetFightingFreeThrowContainerInsertTarget(freeThrowContainer.Foul);
            if (target != null)
            {
                InsertContainerAfter(target, freeThrowContainer);
                // Inserting in the middle of the log can change which shots need a rebound, so
                // rebound flags for that period are recalculated.
                AllowNoReboundForLastShot(freeThrowContainer.GameTime?.Period?.Number, freeThrowContainer.GameTime?.Period?.IsOvertime);
                AllowReboundByNextAction(freeThrowContainer.GameTime?.Period?.Number, freeThrowContainer.GameTime?.Period?.IsOvertime);
            }
            else
            {
                AddContainer(freeThrowContainer);
            }
        }

        /// <summary>
        /// Finds the correct insert target for a <c>FreeThrowContainerViewModel</c> that is <paramref name="foul"/> on a fighter.
        /// The method looks for an existing <c>FreeThrowContainerViewModel</c> relating to <paramref name="foul" /> on a fighter,
        /// and if an existing insert target is found then returns the last container before the next visible container after the initial target.
        /// </summary>
        private ActionContainerViewModel GetFightingFreeThrowContainerInsertTarget(FoulViewModel foul)
        {
            // Only fouls with a source foul can belong to a fighting sequence.
            if (foul?.SourceFoulId == null)
                return null;

            // Find the fighting container
            var insertTarget = _actionsLog.FindContainer<FightingFoulContainerViewModel>(c => c.MasterActionId == foul.SourceFoulId.Value);

            if (insertTarget == null)
                return null;

            var returnTarget = (ActionContainerViewModel)insertTarget;

            // Find an existing FTC that is after the Fighting and before the next visible container
            foreach (var container in _actionsLog.EnumerateFrom(insertTarget.Id).Skip(1))
            {
                // If we find a FTC that is already on a fighter, it is our new target
                if (container is FreeThrowContainerViewModel ftc && ftc.Foul?.SourceFoulId == foul.SourceFoulId.Value)
                {
                    // Later free throw containers from the same fight move the target forward, so
                    // new ones keep their order.
                    returnTarget = container;
                    continue;
                }

                // If the container is visible or not a Foul on the fighter, we have found the end of the compensation actions
                if (!(container is FoulContainerViewModel fc) || fc.IsVisible || fc.Foul?.SourceFoulId != foul.SourceFoulId.Value)
                    break;

                // If we got here, the container is not visible, so it is a Foul on a Fighter. Check the next container...
            }

            // Falls back to the fighting container itself when nothing follows it.
            return returnTarget;
        }

        /// <summary>
        /// Determines whether <paramref name="foul"/> precedes a clearing path fight free throw.
        /// </summary>
        /// <param name="foul">The foul for which to make the determination.</param>
        /// <returns><c>true</c> if <paramref name="foul"/> precedes a clearing path fight free throw; otherwise <c>false</c>.</returns>
        private bool IsFightingFreeThrow(FoulViewModel foul)
        {
            return foul.SourceFoulId.HasValue &&
                  _actionsLog.FindContainer<FightingFoulContainerViewModel>(c => c.MasterActionId == foul.SourceFoulId.Value) != null;
        }

        private void InsertContainerAfter(ActionContainerViewModel target, ActionContainerViewModel container)
        {
            // The inserted container takes the shooting directions of its neighbour, because it
            // sits in that part of the game.
            container.Team1ShootingDirection = target.Team1ShootingDirection;
            container.Team2ShootingDirection = target.Team2ShootingDirection;
            _actionsLog.InsertContainer(container, new RelativePosition(target.Id, RelativeOrder.After));
        }
    }
}
