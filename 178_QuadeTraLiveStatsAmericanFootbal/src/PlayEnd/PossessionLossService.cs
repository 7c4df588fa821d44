/*
 * Decides whether a play's actions take the ball from a given team by routing each action, by its
 * type, to a check that may also look at the action just before it. IsPossessionLoss walks a whole
 * play and stops at the first loss. IsActionPossessionLoss checks one action, and TouchbackService
 * also calls it step by step with a team that changes. GetLastPossessionAfterRecover separately
 * finds which team last gained the ball by a recovery or an onside kick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd
{
    public static class PossessionLossService
    {
        private delegate bool ActionHandler(TeamId currentTeamInPossession, GameAction action, GameAction previousAction);

        /// <summary>
        /// Action types with no entry here, such as Punt, fall through to false in
        /// IsActionPossessionLoss.
        /// </summary>
        private static readonly Dictionary<ActionType, ActionHandler> possessionHandlers =
            new Dictionary<ActionType, ActionHandler>
            {
                [ActionType.Recover] = IsRecoverPossessionLoss,
                [ActionType.Return] = IsReturnPossessionLoss,
                [ActionType.Pass] = IsPassPossessionLoss,
                [ActionType.Muff] = IsMuffPossessionLoss,
                [ActionType.OutOfBounds] = IsOutOfBoundsPossessionLoss,
                [ActionType.Kickoff] = IsOnsideKickoffPossessionLoss
            };

        /// <summary>
        /// Returns true as soon as any one action is a loss, and playTeam is never switched between
        /// actions.
        /// </summary>
        public static bool IsPossessionLoss(TeamId playTeam, GameAction[] playActions)
        {
            GameAction previousAction = null;
            foreach (var playAction in playActions)
            {
                if (IsActionPossessionLoss(playTeam, playAction, previousAction))
                {
                    return true;
                }

                // Kept so that the out-of-bounds check can see the action that came just before.
                previousAction = playAction;
            }

            return false;
        }

        public static bool IsActionPossessionLoss(TeamId currentTeamInPossession, GameAction action, GameAction previousAction)
        {
            if (possessionHandlers.TryGetValue(action.Type, out var handler))
            {
                return handler(currentTeamInPossession, action, previousAction);
            }

            return false;
        }

        private static bool IsRecoverPossessionLoss(TeamId currentTeamInPossession, GameAction action, GameAction  previousAction)
        {
            // A recovery counts when it is made by a team other than the one in possession.
            return action is RecoverAction recoverAction && recoverAction.TeamId != currentTeamInPossession;
        }

        private static bool IsReturnPossessionLoss(TeamId currentTeamInPossession, GameAction action, GameAction previousAction)
        {
            // The same rule applies to a return: a return by the other team means that team now
            // has the ball.
            return action is ReturnAction returnAction && returnAction.TeamId != currentTeamInPossession;
        }

        private static bool IsPassPossessionLoss(TeamId currentTeamInPossession, GameAction action, GameAction previousAction)
        {
            // An interception counts whatever team is passed in.
            return action is PassAction passAction && passAction.Result == PassResult.Intercepted;
        }

        private static bool IsMuffPossessionLoss(TeamId currentTeamInPossession, GameAction action, GameAction previousAction)
        {
            // A muff alone is not a loss of possession; the recovery that follows it decides.
            return false;
        }

        private static bool IsOutOfBoundsPossessionLoss(TeamId currentTeamInPossession, GameAction action,
            GameAction previousAction)
        {
            // Out of bounds is a loss when the action just before it was a punt, or a muff by the
            // other team, since that team keeps the ball then.
            return action is OutOfBoundsAction outOfBoundsAction
                 && (previousAction?.Type == ActionType.Punt
                     || previousAction is MuffAction muffAction && muffAction.TeamId != currentTeamInPossession);
        }

        private static bool IsOnsideKickoffPossessionLoss(TeamId currentTeamInPossession, GameAction action, GameAction previousAction)
        {
            // Only an onside kick with a known recovering team can count; an ordinary kickoff, or
            // one whose recovering team is null, is no loss.
            return action is KickoffAction kickoffAction
                && kickoffAction.IsOnside
                && kickoffAction.OnsideRecoverTeamId.HasValue
                && kickoffAction.OnsideRecoverTeamId != currentTeamInPossession;
        }

        /// <summary>
        /// Scans backwards from the last action and returns the first recovery or onside kickoff it
        /// meets, so the latest one wins; returns null when neither occurs.
        /// </summary>
        public static TeamId? GetLastPossessionAfterRecover(IEnumerable<GameAction> playActions)
        {
            foreach (var action in playActions.Reverse())
            {
                if (action is RecoverAction recoverAction)
                {
                    return recoverAction.TeamId;
                }
                else if (action is KickoffAction kickoffAction && kickoffAction.IsOnside)
                {
                    // This can itself be null when the onside kick has no recovering team, which
                    // ends the search without looking at earlier recoveries.
                    return kickoffAction.OnsideRecoverTeamId;
                }
            }
            return null;
        }
    }
}
