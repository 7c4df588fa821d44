/*
 * Builds on the base enforcement spot rules: an accepted defensive pass interference puts the
 * other spot at the line of scrimmage, and the other spot also applies after a possession loss.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements
{
    public class DefaultEnforcementSpotResolver : EnforcementSpotResolverBase
    {
        protected override YardLine GetOtherSpot(PenaltyEnforcementContext context)
        {
            if(context.PenaltiesAction.HasAcceptedDefensivePassInterferencePenalty())
                return context.Play.LineOfScrimmage;

            return base.GetOtherSpot(context);
        }

        protected override bool IsApplicableForOtherSpot(PenaltyEnforcementContext context)
        {
            // Overtime overrides both conditions, so no other spot applies in an overtime period.
            return (base.IsApplicableForOtherSpot(context) || context.Play.PossessionLoss) && !context.Play.Period.IsOvertime();
        }
    }
}
