/*
 * Rechecks every free kick, penalty and kick-off container against the action that caused it, once
 * the updated container is one that can affect such pairs. The state for one pass lives in two
 * fields that are reset at the start of each call and read or written by the helpers, so
 * concurrent calls on one instance would share them. Returns the ids of containers whose flag was
 * set, replaced or removed.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    /// <summary>
    /// Handles flagging for container FreeKick, KickOff and Penalty. If the container's game time is earlier
    /// than the cause action's game time, or the cause action is logged after the container, it is reflagged with ActionContainerFlag.EffectActionGameTimeIsEarlierThatCauseAction.
    /// If the flag feature no longer is required the container is unflagged. 
    /// </summary>
    public class EffectActionWithEarlierTimeThanCauseActionFlagger : ActionContainerFlaggerBase
    {
        /// <summary>
        /// Ids changed during the current pass; replaced with a new set on every call, so the
        /// caller gets its own set.
        /// </summary>
        private HashSet<int> containersWithUpdatedFlags;
        /// <summary>
        /// Context of the current pass, which HandleContainer reads to walk the action log.
        /// </summary>
        private GameContext context;
        
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.EffectActionGameTimeIsEarlierThatCauseAction;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            containersWithUpdatedFlags = new HashSet<int>();
            context = gameContext;
            
            // A pass is skipped only when an updated container exists and is not of a related
            // type; with no updated container, every container is rechecked.
            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }

            foreach (var container in gameContext.ActionLog.GetContainers(false))
            {
                switch (container)
                {
                    case FreeKickContainer fkc:
                        HandleContainer(fkc);
                        break;
                    case PenaltyContainer pc:
                        HandleContainer(pc);
                        break;
                    case KickOffAfterScoringContainer koc:
                        HandleContainer(koc);
                        break;
                }
            }
            
            return containersWithUpdatedFlags;
        }

        private void HandleContainer(FreeKickContainer container)
        {
            // A container with no free kick yet is left unchanged, neither flagged nor unflagged.
            if (container.FreeKick == null)
            {
                return;
            }

            HandleContainer(container, container.FreeKick.CausedByAction);
        }
        
        private void HandleContainer(PenaltyContainer container)
        {
            if (container.Penalty == null)
            {
                return;
            }

            HandleContainer(container, container.Penalty.CausedByAction);
        }

        private void HandleContainer(KickOffAfterScoringContainer container)
        {
            if (container.KickOff == null)
            {
                return;
            }

            HandleContainer(container, container.KickOff.CausedByAction);
        }

        private void HandleContainer(ActionContainer container, GameAction causeAction)
        {
            // True when the cause action's container is among those EnumerateFrom returns for this
            // container's id. A null cause gives a null id, which no int id equals, so the result
            // is then false.
            var actionsToExecute = context.ActionLog.EnumerateFrom(container.Id).Any(c => c.Id == causeAction?.Container.Id);
            // This is a lifted comparison: if either game time is missing it is false, and only
            // the log-order test can flag. Example: effect at 60000 ms and cause at 61000 ms
            // flags.
            if (container.GameTime?.GameTimeMilliSeconds < causeAction?.GameTime?.GameTimeMilliSeconds || actionsToExecute)
            {
                // The flagged branch records the id whether or not the flag was already there.
                OverwriteFlagContainer(container, new[] { GetFlagMessage() });
                containersWithUpdatedFlags.Add(container.Id);
            }
            else
            {
                // Unflagging records the id only when at least one message was actually removed.
                if (UnFlagContainer(container).Length > 0)
                {
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }
        }
        
        private static bool ShouldReFlag(GameContext gameContext)
        {
            var container = gameContext.UpdatedContainer;
            // Booking and goal updates trigger a pass, even though those containers are not
            // rechecked themselves.
            return container == null || container is FreeKickContainer or PenaltyContainer or BookingContainer or GoalContainer or KickOffAfterScoringContainer;
        }
    }
}
