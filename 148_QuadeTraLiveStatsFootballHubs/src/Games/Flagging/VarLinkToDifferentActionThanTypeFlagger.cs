/*
 * Flags VAR containers whose reason does not fit the kind of container under review. On undo, VAR
 * or booking updates it checks every VarContainer and finds the first IReviewableContainer whose
 * ActionUnderReview carries that VAR's id. Linked VARs are judged by the pairing of container type
 * and reason. Unlinked VARs are flagged when the reason is goal, red card or penalty. The result
 * set is a field reset on each call.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class VarLinkToDifferentActionThanTypeFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.VarIsLinkedToDifferentItemTypeThanSelected;

        private HashSet<int> containersWithUpdatedFlags;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            containersWithUpdatedFlags = new HashSet<int>();

            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }

            var containers = gameContext.ActionLog.GetContainers();
            foreach (var container in containers)
            {
                if (container is VarContainer varContainer)
                    HandleContainer(varContainer, containers);
            }
            return containersWithUpdatedFlags;
        }

        private void HandleContainer(VarContainer container, List<ActionContainer> containers)
        {
            var var = container.Var;
            // find whos Actionunderreview is the var
            var linkedAction =  containers.FirstOrDefault(c =>
                c is IReviewableContainer r && r.ActionUnderReview?.Var?.Id == var.Id);
            var reason = var.Reason;
            
            if (linkedAction != null)
                HandleContainer(container, ShouldBeFlagged(linkedAction, reason));
            else
                HandleContainer(container, reason.In(VarReason.Goal, VarReason.RedCard, VarReason.Penalty));
        }

        /// <summary>
        /// Returns true for a goal reviewed for penalty or red card, and for a penalty or shootout
        /// reviewed for goal or red card. It also returns true for a booking reviewed for penalty
        /// or goal, and for a non-red booking under any other non-null reason. A null reason is
        /// never flagged. For example, a yellow card reviewed for RedCard is flagged, but a red
        /// card reviewed for RedCard is not.
        /// </summary>
        private static bool ShouldBeFlagged(ActionContainer linkedAction, VarReason? reason)
        {
            if (reason == null) return false;

            if (!(linkedAction is GoalContainer) || !reason.In(VarReason.Penalty, VarReason.RedCard))
            {
                if (!(linkedAction is PenaltyContainer) && !(linkedAction is PenaltyShootoutContainer) ||
                    !reason.In(VarReason.Goal, VarReason.RedCard))
                {
                    if (!(linkedAction is BookingContainer) ||
                        !reason.In(VarReason.Penalty, VarReason.Goal))
                        return linkedAction is BookingContainer booking && booking.Booking.CardType != CardType.Red;
                }
            }

            return true;
        }

        /// <summary>
        /// When flagging, the id is recorded whether or not the overwrite changed anything; when
        /// unflagging, it is recorded only if a flag was removed.
        /// </summary>
        private void HandleContainer(ActionContainer container, bool flagIt)
        {
            if (flagIt)
            {
                OverwriteFlagContainer(container, new FlagMessage[]{ GetFlagMessage() });
                containersWithUpdatedFlags.Add(container.Id);
                return;
            }

            if (UnFlagContainer(container).Length > 0)
                containersWithUpdatedFlags.Add(container.Id);
        }

        private static bool ShouldReFlag(GameContext gameContext)
        {
            var updatedContainer = gameContext.UpdatedContainer;
            return updatedContainer == null || updatedContainer is VarContainer || updatedContainer is BookingContainer;
        }
    }
}
