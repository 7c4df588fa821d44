using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    /// <summary>
    /// Static filter that decides which actions of a single play feed the statistics totals; the
    /// input array is never modified, and a new or empty array is returned when actions are
    /// dropped.
    /// </summary>
    public static class StatsCountActionFilter
    {
        /// <summary>
        /// Each action contributes to totals differently, depending heavily on the action combination in the play.
	    /// Filtering is about:
	    /// 1. Excluding actions that will not impact any totals in this play
	    /// 2. Excluding yardages during a class of situations that reset the yardage count from the ball spot to 0,
	    ///    and back to the ball spot, and including the rules that the error intended to encapsulate
	    /// 3. Ending the yardage count early on a penalty or possession loss that indicated the yardage count should stop
	    /// </summary>
        public static GameAction[] FilterGameActionsThatStatsCount(
            Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            if (!playActions.Any())
                return playActions;

            var penalty = playActions.OfType<PenaltiesAction>()
                .FirstOrDefault();

            if (penalty == null)
                return playActions;

            // When every penalty on the play is declined, the play result stands as played.
            if (penalty.Penalties.Any() && penalty.Penalties.All(x => x.Decision == PenaltyDecision.Declined))
                return playActions;

            if (penalty.EnforcementSpot is null or PenaltyEnforcementSpot.DeadBallSpot)
                return playActions;

            // Previous-spot enforcement and an accepted defensive pass interference both wipe out
            // the play's yardage, so only the penalty itself is counted.
            if (penalty.EnforcementSpot == PenaltyEnforcementSpot.PreviousSpot
                || penalty.HasAcceptedDefensivePassInterferencePenalty())
                return new[] { penalty };

            // Any spot other than the succeeding or the other spot leaves the play untouched.
            if (penalty.EnforcementSpot.NotIn(PenaltyEnforcementSpot.SucceedingSpot,
                    PenaltyEnforcementSpot.OtherSpot))
                return playActions;

            if (penalty.EnforcementSpot == PenaltyEnforcementSpot.SucceedingSpot)
                return GetDeadBallActions(playActions, penalty).ToArray();

            // A safety caused by the offense's own accepted foul at its goal line counts as
            // penalty plus safety, unless an unnecessary roughness on an incomplete dropback turns
            // the result into a sack.
            if (ContainsPenaltyResultingInSafety(playActions, penalty)
                && !IsPassResultConvertibleToSack(playActions))
            {
                var safetyAction = playActions.OfType<SafetyAction>().FirstOrDefault();
                return new GameAction[] { penalty, safetyAction };
            }

            // Because the play may actually gain or lose before the penalty is enforced, get the
            // total yards right before possession is lost or until the penalty is enforced, whichever comes first
            var actions = GetActionsUntilYardLine(playActions, play.TeamId, penalty.SpottedAt,
                penalty.BeforePossessionLoss, fieldRules);

            // If no yardage action reaches past the spot, the whole play is kept rather than only
            // the penalty.
            if (!actions.Any())
                return playActions;

            return actions.Append(penalty).ToArray();
        }

	    /// <summary>
	    /// Gets the actions until yard line.
	    /// </summary>
	    /// <param name="playActions">The play actions.</param>
	    /// <param name="playTeamId">The play team identifier.</param>
	    /// <param name="spotLine">The spot line.</param>
	    /// <param name="beforePossessionLoss">if set to <c>true</c> [before possession loss].</param>
	    /// <param name="fieldRules">The field rules.</param>
        public static GameAction[] GetActionsUntilYardLine(GameAction[] playActions, TeamId playTeamId,
            YardLine spotLine, bool beforePossessionLoss, FieldRules fieldRules)
        {
            if (spotLine == null)
                return Array.Empty<GameAction>();

            GameAction lastAction = null;

            var actions = playActions.ToArray();

            var actionIdToTeamPossession = GetPossessionsPerAction(actions, playTeamId);

            // Limit the number of yardage accumulation actions by stopping on possession turnovers.
            // For example, on a Fourth down turnover on downs, a 'Carried' action would go to a yard line
            // well into the defensive half, but yardage actions beyond the Fourth down action need to be excluded
            if (actionIdToTeamPossession.Values.Distinct().Count() > 1 & beforePossessionLoss)
            {
                // Take the first action credited to the other team; the action that causes the
                // loss is excluded together with everything after it.
                var possessionLossActionId = actionIdToTeamPossession.First(x => x.Value != playTeamId).Key;

                actions = actions.TakeWhile(x => x.Id != possessionLossActionId).ToArray();
            }

            // Walk backwards from the end, so that lastAction ends as the earliest action of the
            // trailing run that lies beyond the spot.
            foreach (var action in actions.Reverse())
            {
                // Penalties actions are skipped here because they carry no yardage and would
                // otherwise end the scan.
                if (action.Type == ActionType.Penalties)
                    continue;

                if (action is IScoringAction)
                {
                    lastAction = action;
                }
                else if (action is IActionWithYardLine { YardLine: { } } yardLineAction)
                {
                    // Comparison is made from the viewpoint of whoever held the ball at that
                    // action, so a line beyond the spot for one team is short of it for the other.
                    if (!yardLineAction.YardLine.IsGreater(spotLine,
                            actionIdToTeamPossession[action.Id], fieldRules))
                        break;

                    lastAction = action;
                }
                else
                {
                    // Any action with neither a score nor a yard line ends the trailing run.
                    break;
                }
            }

            // The trailing run itself is cut off: only actions before it are returned, so yardage
            // stops at the spot.
            return lastAction != null
                ? actions.TakeWhile(x => x.Id != lastAction.Id).ToArray()
                : Array.Empty<GameAction>();
        }

	    /// <summary>
	    /// Gets the possessions per action.
	    /// </summary>
	    /// <param name="playActions">The play actions.</param>
	    /// <param name="playTeamId">The play team identifier.</param>
	    private static Dictionary<Guid, TeamId> GetPossessionsPerAction(GameAction[] playActions, TeamId playTeamId)
        {
            var possessionTeamId = playTeamId;
            GameAction previousAction = null;

            // Dictionary.Add throws when two actions share an Id.
            var actionIdToTeamPossession = new Dictionary<Guid, TeamId>(playActions.Length);
            foreach (var action in playActions)
            {
                // Possession flips are counted relative to the team currently holding the ball, so
                // a second loss gives the ball back to the play team.
                if (PossessionLossService.IsActionPossessionLoss(possessionTeamId, action, previousAction))
                    possessionTeamId = possessionTeamId.GetOppositeTeam();

                actionIdToTeamPossession.Add(action.Id, possessionTeamId);
                previousAction = action;
            }

            return actionIdToTeamPossession;
        }

	    /// <summary>
	    /// Gets the dead ball actions.
	    /// </summary>
	    /// <param name="playActions">The play actions.</param>
	    /// <param name="penaltiesAction">The penalties action.</param>
	    private static IEnumerable<GameAction> GetDeadBallActions(GameAction[] playActions, PenaltiesAction penaltiesAction)
        {
            // A null kick action gives an empty sequence, so neither the pre-snap actions nor the
            // penalty are counted.
            var kickAction = PlayEndService.FindActionAfterKick(playActions);
            var actionsLeadingUpToSnapOrKick = GetActionsBefore(playActions, kickAction);

            // When the penalty is itself the kick action it has already been included, so it is
            // not appended a second time.
            return kickAction?.Id == penaltiesAction.Id
                ? actionsLeadingUpToSnapOrKick
                : actionsLeadingUpToSnapOrKick.Append(penaltiesAction);
        }

	    /// <summary>
	    /// Gets the actions that occurred immediately before the lastGameActionToInclude.
	    /// </summary>
	    /// <param name="playActions">The play actions.</param>
	    /// <param name="lastGameActionToInclude">The last game action to include.</param>
	    private static IEnumerable<GameAction> GetActionsBefore(GameAction[] playActions, GameAction lastGameActionToInclude)
        {
            if (lastGameActionToInclude == null)
                return Enumerable.Empty<GameAction>();

            var shouldTakeNext = true;
            // Inclusive TakeWhile: the flag lags by one element, so the matching action is still
            // yielded and iteration stops after it. The result is lazy and re-evaluates on each
            // enumeration.
            return playActions.TakeWhile(x =>
            {
                var next = shouldTakeNext;
                shouldTakeNext = x.Id != lastGameActionToInclude.Id;
                return next;
            });
        }

	    /// <summary>
	    /// Player at their own end zone that would have resulted in a safety, but conversion to a sack is the corrected play.
	    /// </summary>
	    /// <param name="actions">The actions.</param>
	    /// <param name="penalties">The penalties.</param>
	    private static bool ContainsPenaltyResultingInSafety(GameAction[] actions, PenaltiesAction penalties)
        {
            if (actions.Any(x => x is SafetyAction))
            {
                if (penalties is { EnforcementSpot: PenaltyEnforcementSpot.OtherSpot })
                {
                    // Yards of 0 means the foul was spotted exactly on the goal line of
                    // SpottedAt's team.
                    if (penalties.SpottedAt?.Yards == 0)
                    {
                        return penalties.Penalties.Any(x =>
                            x.OffenseTeamId == x.TeamId
                            && x.Decision == PenaltyDecision.Accepted
                            && x.OffenseTeamId == penalties.SpottedAt?.TeamId);
                    }
                }
            }

            return false;
        }

	    /// <summary>
	    /// Pass results that should be replaced with the Sacked action result.
	    /// </summary>
	    /// <param name="playActions">The play actions.</param>
	    /// <returns>
	    ///   <c>true</c> if [is pass result convertible to sack] [the specified play actions]; otherwise, <c>false</c>.
	    /// </returns>
	    private static bool IsPassResultConvertibleToSack(GameAction[] playActions)
        {
            if (playActions.FirstOrDefault(x => x.Type == ActionType.Penalties) is
                PenaltiesAction penaltiesAction
                && penaltiesAction.Penalties.Any(x => x.Reason == Domain.Shared.Penalties.PenaltyReason.UnnecessaryRoughness))
            {
                return playActions.Any(x => x.Type == ActionType.Snap)
                       && playActions.Any(x => x.Type == ActionType.Pass);
            }

            return false;
        }
    }
}
