/*
 * Flags each kick-off-after-scoring container whose causing action did not end in a score, and
 * clears the flag from the others. It returns the ids of containers whose flag state changed. It
 * reruns only for a full recalculation, or when a kick-off, penalty, goal or VAR container was the
 * one updated.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class KickOffWithoutScoringFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.KickOffWithoutScoring;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            HashSet<int> containersWithUpdatedFlags = new();
            // Records the id only when FlagContainer reports a change, so already flagged
            // kick-offs are not reported again.
            void Flag(ActionContainer container)
            {
                if (FlagContainer(container))
                {
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }
            
            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }
            
            foreach (KickOffAfterScoringContainer kickOffAfterScoringContainer
                     in gameContext.ActionLog.GetContainers<KickOffAfterScoringContainer>())
            {
                KickOffAfterScoring kickOffAfterScoring = kickOffAfterScoringContainer.KickOff;
                // A kick-off with no causing action is flagged.
                if (!kickOffAfterScoring.IsCausedByAction)
                {
                    Flag(kickOffAfterScoringContainer);
                    continue;
                }
                
                // A missed or saved penalty did not score.
                if (kickOffAfterScoring.CausedByAction is Penalty { IsGoal: false })
                {
                    Flag(kickOffAfterScoringContainer);
                    continue;
                }

                // Matches only when Var is non-null and says the action does not stand, so an
                // overturned action is flagged; reviewable actions with no VAR decision fall
                // through to be unflagged.
                if (kickOffAfterScoring.CausedByAction is IReviewable { Var.ActionStands: false })
                {
                    Flag(kickOffAfterScoringContainer);
                    continue;
                }

                // Every remaining kick-off follows a scoring action; it counts as updated only if
                // UnFlagContainer removed something.
                if (UnFlagContainer(kickOffAfterScoringContainer).Length > 0)
                {
                    containersWithUpdatedFlags.Add(kickOffAfterScoringContainer.Id);
                }
            }

            return containersWithUpdatedFlags;
        }
        
        private static bool ShouldReFlag(GameContext gameContext)
        {
            return gameContext.UpdatedContainer == null
                   || gameContext.UpdatedContainer is KickOffAfterScoringContainer
                   || gameContext.UpdatedContainer is PenaltyContainer
                   || gameContext.UpdatedContainer is GoalContainer
                   || gameContext.UpdatedContainer is VarContainer;
        }
    }
}
