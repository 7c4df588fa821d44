/*
 * Flags goal and penalty-goal containers that are followed by further play before the next phase
 * end. It does not flag them when the scoring action has an EffectActionId or when its VAR review
 * did not let it stand. In those cases, or when no later play exists, the flag is removed. It runs
 * only on undo, kick-off-after-scoring, penalty, goal and VAR updates. The context and the result
 * set are fields assigned at the start of UpdateContainerFlags and read by the handlers, so
 * concurrent calls on one instance would share them.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class ScoringActionWithoutKickOffFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.ScoringActionWithoutKickOff;

        private HashSet<int> containersWithUpdatedFlags;
        private GameContext context;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            context = gameContext;
            containersWithUpdatedFlags = new HashSet<int>();

            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }
            HandleGoalContainers();
            HandlePenaltyContainers();
            return containersWithUpdatedFlags;
        }

        private void HandleGoalContainers()
        {
            foreach (var c in context.ActionLog.GetContainers<GoalContainer>())
            {
                var action = c.Goal;
                // A goal with no VAR review counts as standing.
                var goalStands = action.Var == null || action.Var.ActionStands;
                var shouldContainerBeFlipped = action.EffectActionId != null || !goalStands;
                var isLinkedToKickOff = ExistActionsThatShouldBeAfterKickOff(c, context);

                HandleContainer(c, shouldContainerBeFlipped, isLinkedToKickOff);
            }
        }

        private void HandlePenaltyContainers()
        {
            foreach (var c in context.ActionLog.GetContainers<PenaltyContainer>())
            {
                var action = c.Penalty;
                var goalStands = action.Var == null || action.Var.ActionStands;
                var shouldContainerBeFlagged = action.EffectActionId != null || !goalStands;
                // Penalties that were not goals are never flagged; only the unflag branch can
                // reach them.
                var isLinkedToKickOff = action.IsGoal && ExistActionsThatShouldBeAfterKickOff(c, context);
                
                HandleContainer(c, shouldContainerBeFlagged, isLinkedToKickOff);
            }
        }

        /// <summary>
        /// Flags only when the first argument is false and the second is true; every other
        /// combination goes to UnFlagContainer. The id is recorded only when FlagContainer returns
        /// true or UnFlagContainer removes something.
        /// </summary>
        private void HandleContainer(ActionContainer container, bool isKickedOff, bool shouldBeKickedOff)
        {
            if (!isKickedOff && shouldBeKickedOff)
            {
                if (FlagContainer(container))
                {
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }
            else if (UnFlagContainer(container).Length > 0)
            {
                containersWithUpdatedFlags.Add(container.Id);
            }
        }

        /// <summary>
        /// Scans forward from the first container yielded from scoringContainer.Id, skipping that
        /// one. A PhaseEndContainer ends the search with false, the first goal, shot, corner,
        /// throw-in, penalty, free kick or goal kick returns true, and other types are passed over.
        /// For example, Goal, Booking, Corner gives true, while Goal, PhaseEnd, Corner gives false.
        /// </summary>
        private static bool ExistActionsThatShouldBeAfterKickOff(ActionContainer scoringContainer, GameContext gameContext)
        {
            foreach (var container in gameContext.ActionLog.EnumerateFrom(scoringContainer.Id).Skip(1))
            {
                if (container is PhaseEndContainer) return false;
                switch (container)
                {
                    case GoalContainer _:
                    case ShotContainer _:
                    case CornerContainer _:
                    case ThrowInContainer _:
                    case PenaltyContainer _:
                    case FreeKickContainer _:
                    case GoalKickContainer _:
                        return true;
                }
            }
            return false;
        }

        private static bool ShouldReFlag(GameContext gameContext)
        {
            var updatedContainer = gameContext.UpdatedContainer;
            return updatedContainer == null 
                   || updatedContainer is KickOffAfterScoringContainer 
                   || updatedContainer is PenaltyContainer 
                   || updatedContainer is GoalContainer 
                   || updatedContainer is VarContainer;
        }
    }
}
