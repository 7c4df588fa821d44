/*
 * Rechecks each free kick, penalty and kick-off container after a relevant update, comparing the
 * team on the effect action with the team on the action that caused it. Cause actions are read
 * only through ICause; a cause that is missing or does not implement it counts as absent and
 * clears the flag. Changed ids are gathered in a set field that is reset on each call, filled by
 * the helpers and then returned.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    /// <summary>
    /// Handles flagging for container FreeKick, KickOff and Penalty. If the container 
    /// defines a team that is the same as in the cause action it is reflagged with ActionContainerFlag.EffectAndCauseActionsHasSameTeams.
    /// If the flag feature no longer is required the container is unflagged. 
    /// </summary>
    public class EffectActionWithSameTeamAsCauseActionFlagger : ActionContainerFlaggerBase
    {
        /// <summary>
        /// Ids changed during the current pass; a new set is created on every call.
        /// </summary>
        private HashSet<int> containersWithUpdatedFlags;

        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.EffectAndCauseActionsHasSameTeams;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            containersWithUpdatedFlags = new HashSet<int>();

            // With no updated container every container is rechecked; otherwise the update must be
            // one of the related container types.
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
            var freeKick = container.FreeKick;
            if (freeKick == null)
            {
                return;
            }

            // The as-cast yields null for a cause that is not an ICause, which sends
            // HandleContainer down the unflag branch.
            var causeAction = container.FreeKick.CausedByAction as ICause;
            HandleContainer(container, freeKick.TeamId, causeAction);
        }
        
        private void HandleContainer(PenaltyContainer container)
        {
            var penalty = container.Penalty;
            if (penalty == null)
            {
                return;
            }

            var causeAction = container.Penalty.CausedByAction as ICause;
            HandleContainer(container, penalty.TeamId, causeAction);
        }

        private void HandleContainer(KickOffAfterScoringContainer container)
        {
            var kickOff = container.KickOff;
            if (kickOff == null)
            {
                return;
            }

            var causeAction = container.KickOff.CausedByAction as ICause;
            HandleContainer(container, kickOff.TeamId, causeAction);
        }

        private void HandleContainer(ActionContainer container, TeamId teamId, ICause causeAction)
        {
            // Flags only when the cause exists and its TeamId equals the effect's. Example: a
            // penalty for team A caused by a team-A action is flagged, while one caused by a
            // team-B action is unflagged.
            if (causeAction != null && causeAction.TeamId == teamId)
            {
                // The id is recorded on every match, even when the flag was already set.
                OverwriteFlagContainer(container, new[] { GetFlagMessage() });
                containersWithUpdatedFlags.Add(container.Id);
            }
            else
            {
                // The id is recorded only if a flag message was actually removed, so containers
                // that were already clean are not reported.
                if (UnFlagContainer(container).Length > 0)
                {
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }
        }

        private static bool ShouldReFlag(GameContext gameContext)
        {
            var container = gameContext.UpdatedContainer;
            // Booking and goal updates also start a pass, although only the three effect container
            // types are rechecked.
            return container == null || container is FreeKickContainer or PenaltyContainer or BookingContainer or GoalContainer or KickOffAfterScoringContainer;
        }
    }
}
