/*
 * Finds the team last trying to score by walking the actions and switching the attacking team at
 * each possession loss that PossessionLossService reports. A flag decides whether the result is
 * the new attacking team or the team before it.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd
{
    public static class TouchbackService
    {
        public static TeamId GetLastTryingToScoreTeam(TeamId playTeam, GameAction[] playActions)
        {
            GameAction previousAction = null;
            TeamId attackingTeam = playTeam;
            bool isLastTouchbackRecoveryByAttackingTeam = true;

            foreach (var playAction in playActions)
            {
                if (PossessionLossService.IsActionPossessionLoss(attackingTeam, playAction, previousAction))
                {
                    attackingTeam = attackingTeam.GetOppositeTeam();
                    // Only a loss made by a return sets the flag true; any later action that is
                    // not a touchback also sets it back to true.
                    isLastTouchbackRecoveryByAttackingTeam = playAction is ReturnAction;
                }
                else if (!isLastTouchbackRecoveryByAttackingTeam && !(playAction is TouchbackAction))
                {
                    isLastTouchbackRecoveryByAttackingTeam = true;
                }

                previousAction = playAction;
            }

            // For example, TeamOne's pass is intercepted, then a touchback follows: the attacking
            // team becomes TeamTwo, the flag stays false, so TeamOne is returned.
            return isLastTouchbackRecoveryByAttackingTeam ? attackingTeam : attackingTeam.GetOppositeTeam();
        }
    }
}
