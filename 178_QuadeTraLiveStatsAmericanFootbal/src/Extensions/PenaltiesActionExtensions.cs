/*
 * Answers rule questions about a penalties action. The two Has checks scan Penalties using
 * IsAccepted. GetAcceptedPenalties instead filters ApplicablePenalties for complete entries
 * decided as Accepted. GetAdditionalPenalties returns that same set, but only for succeeding-spot
 * or previous-spot enforcement.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions
{
  public static class PenaltiesActionExtensions
  {
    public static bool HasAcceptedDefensivePassInterferencePenalty(this PenaltiesAction action)
    {
      return action.Penalties.Any(penalty => penalty.IsAccepted() && penalty.IsDefensivePassInterferencePenalty());
    }

    public static bool HasAcceptedIntentionalGroundingPenalty(this PenaltiesAction action)
    {
      return action.Penalties.Any(penalty => penalty.IsAccepted() && penalty.Reason == PenaltyReason.IntentionalGrounding);
    }

    public static IEnumerable<Penalty> GetAdditionalPenalties(this PenaltiesAction penaltiesAction)
    {
      // A missing enforcement spot is read as the enum's default value before the membership test.
      // Any spot other than the two listed values, including that default if it is neither, yields
      // an empty sequence.
      if (penaltiesAction.EnforcementSpot.GetValueOrDefault().In(
            PenaltyEnforcementSpot.SucceedingSpot,
            PenaltyEnforcementSpot.PreviousSpot) == false)
      {
        return Enumerable.Empty<Penalty>();
      }

      return GetAcceptedPenalties(penaltiesAction);
    }

    public static IEnumerable<Penalty> GetAcceptedPenalties(this PenaltiesAction penaltiesAction)
    {
      return penaltiesAction.ApplicablePenalties.Where(x => x.IsEntryComplete(PenaltyDecision.Accepted));
    }
  }
}
