/*
 * Turns per-penalty answers from an enforcement service into answers for the whole action: whether
 * any complete penalty grants an automatic first down, whether any penalty by the play's team
 * loses a down, and whether the down is replayed. For every penalty it tests, each method passes
 * the same play, action list, penalties action and ruleset to the service.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions
{
  public static class PenaltyEnforcementServiceExtensions
  {
    public static bool IsAnyCompletePenaltyAutoFirstDown(
      this IPenaltyEnforcementService enforcementService,
      Play play,
      GameAction[] playActions,
      PenaltiesAction penaltiesAction,
      ILeagueRuleset ruleset)
    {
      return penaltiesAction.Penalties.Any(penalty =>
        penalty.IsEntryComplete() &&
        enforcementService.IsAutoFirstDown(play, playActions, penalty, penaltiesAction, ruleset));
    }

    public static bool IsAnyPenaltyLossOfADown(
      this IPenaltyEnforcementService enforcementService,
      Play play,
      GameAction[] playActions,
      PenaltiesAction penaltiesAction,
      ILeagueRuleset ruleset)
    {
      // Completeness is not checked here. Penalties whose TeamId differs from the play's team are
      // skipped before the service is asked.
      return penaltiesAction.Penalties.Any(
        penalty =>
          penalty.TeamId == play.TeamId &&
          enforcementService.IsLossOfADown(play, playActions, penalty, penaltiesAction, ruleset));
    }

    public static bool WillDownBeRepeated(
      this IPenaltyEnforcementService enforcementService,
      Play play,
      GameAction[] playActions,
      PenaltiesAction penaltiesAction,
      ILeagueRuleset ruleset)
    {
      // The down is not repeated if an accepted complete penalty loses a down, or if any accepted
      // complete penalty is enforced from the succeeding spot. Otherwise a repeat needs
      // GetAdditionalPenalties to find accepted applicable penalties at the succeeding or previous
      // spot.
      bool isEnforcedFromSucceedingSpot = penaltiesAction.EnforcementSpot == PenaltyEnforcementSpot.SucceedingSpot;

      if (penaltiesAction.Penalties.Any(penalty =>
        penalty.IsEntryComplete(PenaltyDecision.Accepted) && (PenaltyIsLossOfADown(penalty) ||
        isEnforcedFromSucceedingSpot)))
        return false;

      return penaltiesAction.GetAdditionalPenalties().Any();

      // Local function declared after the return. It captures the method's parameters for the Any
      // predicate above.
      bool PenaltyIsLossOfADown(Penalty penalty)
      {
        return enforcementService.IsLossOfADown(play, playActions, penalty, penaltiesAction, ruleset);
      }
    }
  }
}
