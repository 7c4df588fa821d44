/*
 * Decides whether a game action moves the ball to the other team, using two lookup tables keyed by
 * action type: one for actions being added and one for actions being updated. Both public entry
 * points pass through one shared method. That method finds the rule for the action's type and runs
 * it with the team now in possession and, when an action is added, the action before it. A type
 * with no registered rule never changes possession here. Update checks always pass a null previous
 * action.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Possessions
{
    public static class PossessionChangeHandler
    {
        /// <summary>
        /// The rules for added actions are return, pass, out of bounds and kickoff. Each rule
        /// re-checks the action's concrete class, so an action whose class does not match its type
        /// yields false.
        /// </summary>
        private static readonly IReadOnlyDictionary<ActionType, ActionHandler> possessionHandlersOnActionAdded = new Dictionary<ActionType, ActionHandler>
        {
            {ActionType.Return, IsReturnPossessionChange},
            {ActionType.Pass, IsPassPossessionChange},
            {ActionType.OutOfBounds, IsOutOfBoundsPossessionChange},
            {ActionType.Kickoff, IsOnsideKickoffPossessionChange}
        };
        /// <summary>
        /// Recover is the only type checked again on update; a recover with no team set yields
        /// false.
        /// </summary>
        private static readonly IReadOnlyDictionary<ActionType, ActionHandler> possessionHandlersOnActionUpdated = new Dictionary<ActionType, ActionHandler>
        {
            {ActionType.Recover, IsRecoverPossessionChange}
        };

        public static bool HasPossessionChangedOnActionAdded(TeamId currentTeamInPossession,
            GameAction action, GameAction previousAction)
        {
            return HasPossessionChanged(currentTeamInPossession, action, previousAction,
                possessionHandlersOnActionAdded);
        }

        public static bool HasPossessionChangedOnActionUpdated(TeamId currentTeamInPossession, GameAction action)
        {
            return HasPossessionChanged(currentTeamInPossession, action, previousAction: null,
                possessionHandlersOnActionUpdated);
        }

        private static bool HasPossessionChanged(TeamId currentTeamInPossession,
            GameAction action, GameAction previousAction, IReadOnlyDictionary<ActionType, ActionHandler> handlers)
        {
            // The && short-circuits, so an unregistered type returns false without running any
            // rule.
            return handlers.TryGetValue(action.Type, out ActionHandler actionHandler) &&
                   actionHandler(currentTeamInPossession, action, previousAction);
        }

        private delegate bool ActionHandler(TeamId currentTeamInPossession, GameAction action,
            GameAction previousAction);

        private static bool IsRecoverPossessionChange(TeamId currentTeamInPossession, GameAction action,
            GameAction previousAction = null)
        {
            // Example: with team A in possession, a recover by team B gives true, while a recover
            // by A or with no team gives false.
            return action is RecoverAction recoveredAction &&
                   recoveredAction.TeamId.HasValue &&
                   recoveredAction.TeamId.Value != currentTeamInPossession;
        }

        private static bool IsReturnPossessionChange(TeamId currentTeamInPossession, GameAction action,
            GameAction previousAction = null)
        {
            // A return by any team other than the one in possession counts as a change.
            return action is ReturnAction returnAction &&
                   returnAction.TeamId != currentTeamInPossession;
        }

        private static bool IsPassPossessionChange(TeamId currentTeamInPossession, GameAction action,
            GameAction previousAction = null)
        {
            // Only an interception flips possession; neither team is compared here.
            return action is PassAction passAction && passAction.Result == PassResult.Intercepted;
        }

        private static bool IsOutOfBoundsPossessionChange(TeamId currentTeamInPossession, GameAction action,
            GameAction previousAction)
        {
            // Out of bounds flips possession only straight after a kickoff or a
            // punt. Without a previous action, such as on the first action, this
            // is false.
            return action is OutOfBoundsAction && (previousAction?.Type == ActionType.Kickoff ||
                                                   previousAction?.Type == ActionType.Punt);
        }

        private static bool IsOnsideKickoffPossessionChange(TeamId currentTeamInPossession, GameAction action,
            GameAction previousAction = null)
        {
            // The kick must be onside and have a recovering team that differs from the team in
            // possession; a null recovering team gives false.
            return action is KickoffAction kickoffAction
                   && kickoffAction.IsOnside
                   && kickoffAction.OnsideRecoverTeamId != null
                   && kickoffAction.OnsideRecoverTeamId != currentTeamInPossession;
        }
    }
}
