using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements
{
    /// <summary>
    /// Adds a conditional loss of a down for an illegal bat and a special yardage rule for
    /// intentional grounding.
    /// </summary>
    public class NflPenaltyEnforcementStrategy : PenaltyEnforcementStrategyBase
    {
        protected override bool CanApplyConditionalLossOfADown(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            return (penalty.Reason == PenaltyReason.IllegalBat && CanApplyLossOfADownForIllegalBat(penalty, enforcementContext));
        }

        /// <summary>
        /// Loss of a down applies to defensive team when an offensive player not in the offensive backfield
        /// bats the ball away from the forward pass and no kick occurs if:
        /// offense team had an illegal batted ball and the spotted yards is beyond LOS
        /// </summary>
        private static bool CanApplyLossOfADownForIllegalBat(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            var penaltiesAction = enforcementContext.PenaltiesAction;
            var spottedYardLine = penaltiesAction.SpottedAt;
            // All three checks must hold: an Other spot, a spotted yard line present, and that
            // line lying beyond the line of scrimmage.
            return penaltiesAction.EnforcementSpot == PenaltyEnforcementSpot.OtherSpot && spottedYardLine != null
                   && enforcementContext.Play.LineOfScrimmage.IsGreater(spottedYardLine, penalty.OffenseTeamId, enforcementContext.FieldRules);
        }

        protected override int GetPenaltyYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            if (penalty.IsAccepted())
            {
                if (penalty.Reason == PenaltyReason.IntentionalGrounding)
                {
                    return GetIntentionalGroundingPenaltyYards(penalty, enforcementYardLine, enforcementContext);
                }
            }

            return base.GetPenaltyYards(penalty, enforcementYardLine, enforcementContext);
        }

        /// <summary>
        /// No yards are applied when the enforcement spot lies beyond the line of scrimmage by less than
        /// the penalty distance and by more than half the distance to the goal line
        /// </summary>
        private int GetIntentionalGroundingPenaltyYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            var playLineOfScrimmage = enforcementContext.Play.LineOfScrimmage;
            var lineOfScrimmageTeam = penalty.OffenseTeamId;
            // A penalty with no team falls back to the default team id, so the end zone is then
            // the default team's.
            var endZoneTeam = penalty.TeamId ?? default(TeamId);
            var fieldRules = enforcementContext.FieldRules;
            // The distance is measured from the enforcement yard line back to the line of
            // scrimmage, for the offense.
            var distanceYards = enforcementYardLine.GetDistanceOrDefault(playLineOfScrimmage, lineOfScrimmageTeam, fieldRules);
            // This is half the distance to the goal line and may be fractional. For example, 9
            // yards gives 4.5.
            double yardsFromGoalLine = enforcementYardLine.YardsToEndZone(endZoneTeam, fieldRules) / 2d;

            // Zero is returned only when all three conditions hold; otherwise the base yardage is
            // used.
            return distanceYards > 0 && distanceYards < penalty.GetPenaltyYards(enforcementContext.PenaltyRules) && distanceYards > yardsFromGoalLine
                       ? 0
                       : base.GetPenaltyYards(penalty, enforcementYardLine, enforcementContext);
        }
    }
}
