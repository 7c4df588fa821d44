/*
 * Computes penalty yardage and conditional first downs for the default ruleset by overriding hooks
 * of PenaltyEnforcementStrategyBase. Holding gets a conditional first down only when no play
 * action is a pass or an intercepted pass. Accepted defensive pass interference is measured from
 * the play's line of scrimmage. Where that line sits against the defense's 17 and 3 yard lines
 * decides between configured capped yards, the distance to a spot near the goal line, and half the
 * distance to the goal line. Other penalties fall back to the base calculation.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements
{
    public class DefaultPenaltyEnforcementStrategy : PenaltyEnforcementStrategyBase
    {
        /// <summary>
        /// Only holding is a candidate here, so any other conditional-first-down penalty is
        /// refused, and the base IsAutoFirstDown grants it only through its unconditional flag.
        /// </summary>
        protected override bool CanApplyConditionalFirstDown(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            return (penalty.Reason == PenaltyReason.Holding && CanApplyAutoFirstDownForHolding(enforcementContext));
        }

        /// <summary>
        /// Auto first down for holding applies only when the play contains
        /// no pass action and no intercepted pass
        /// </summary>
        private static bool CanApplyAutoFirstDownForHolding(PenaltyEnforcementContext enforcementContext)
        {
            return
                !enforcementContext.PlayActions.Any(
                    action =>
                        (action.Type == ActionType.Pass || (action is PassAction && ((PassAction) action).Result == PassResult.Intercepted)));
        }

        protected override int GetPenaltyYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            // Declined penalties and every other reason use the base computation, which caps
            // configured yards against the enforcement yard line.
            if (penalty.IsAccepted() && penalty.IsDefensivePassInterferencePenalty())
            {
                return GetDefensivePassInterferencePenaltyYards(penalty, enforcementYardLine, enforcementContext);
            }

            return base.GetPenaltyYards(penalty, enforcementYardLine, enforcementContext);
        }

        private static int GetDefensivePassInterferencePenaltyYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            // An incomplete entry yields zero yards rather than a partial measurement.
            if (!penalty.IsEntryComplete())
            {
                return 0;
            }

            var playLineOfScrimmage = enforcementContext.Play.LineOfScrimmage;
            var endingYardLine = enforcementContext.GetEndingYardLine();
            var fieldRules = enforcementContext.FieldRules;
            // The offense comes from the penalty, not from the play's last possession as in the
            // base class, and the defense's end zone belongs to its opposite team.
            var lineOfScrimmageTeam = penalty.OffenseTeamId;
            var endZoneTeam = lineOfScrimmageTeam.GetOppositeTeam();

            // When the play ends on the defense's goal line, the yardage is the enforcement
            // yard line minus two. For example, a yard line of 30 gives 28.
            if (endingYardLine != null && endingYardLine.IsEqual(new YardLine(endZoneTeam, 0), fieldRules))
            {
                return enforcementYardLine.Yards - 2;
            }

            // The defense's 17 and 3 bound a middle band, and its 2 is the default destination
            // inside that band.
            var gtYardLine = new YardLine(endZoneTeam, 17);
            var loYardLine = new YardLine(endZoneTeam, 3);
            var midYardLine = new YardLine(endZoneTeam, 2);

            // If the line of scrimmage does not compare as greater than the defense's 17, judged
            // for the offense, the configured yardage is used, capped or limited by the spot.
            if (!playLineOfScrimmage.IsGreater(gtYardLine, lineOfScrimmageTeam, fieldRules))
            {
                return GetConfiguredCappedPenaltyYards(penalty, enforcementYardLine, enforcementContext);
            }
            else if (playLineOfScrimmage.IsBetween(loYardLine, gtYardLine, lineOfScrimmageTeam, fieldRules))
            {
                // GetValueOrDefault turns a missing enforcement spot into the enum's default, so
                // the OtherSpot test below only passes for an explicit OtherSpot.
                var enforcementSpot = enforcementContext.PenaltiesAction.EnforcementSpot.GetValueOrDefault();
                var spottedAt = enforcementContext.PenaltiesAction.SpottedAt;
                var spotdAt = midYardLine;

                // The measurement runs to the defense's 2 unless the foul was enforced as
                // OtherSpot and spotted inside the 3 to 17 band, in which case it runs to the
                // spotted line.
                if (enforcementSpot == PenaltyEnforcementSpot.OtherSpot && spottedAt != null && spottedAt.IsBetween(loYardLine, gtYardLine, lineOfScrimmageTeam, fieldRules))
                {
                    spotdAt = spottedAt;
                }

                return GetDistanceFromLineOfScrimmageTo(spotdAt, penalty, enforcementContext);
            }
            else
            {
                // The remaining case is a line of scrimmage past the band toward the defense's
                // goal line.
                return GetPenaltyYardsMidwayToGoalLine(penalty, enforcementContext);
            }
        }

        private static int GetConfiguredCappedPenaltyYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            var penaltyYards = penalty.GetPenaltyYards(enforcementContext.PenaltyRules);

            // Without OtherSpot enforcement the yardage is capped against the enforcement yard
            // line, with the defense as the penalized team.
            var isOtherSpot = enforcementContext.PenaltiesAction.EnforcementSpot == PenaltyEnforcementSpot.OtherSpot;
            if (!isOtherSpot)
            {
                return GetCappedPenaltyYards(
                        enforcementYardLine,
                        penaltyYards,
                        penalty.OffenseTeamId,
                        enforcementContext);
            }

            var distanceYards = GetDistanceFromLineOfScrimmageTo(enforcementContext.PenaltiesAction.SpottedAt, penalty, enforcementContext);
            // Takes the smaller of the configured yards and the distance to the spot. For example,
            // 15 configured yards with the foul spotted 9 yards from the line of scrimmage gives
            // 9.
            if (distanceYards < penaltyYards)
            {
                return distanceYards;
            }

            return penaltyYards;
        }

        /// <summary>
        /// Penalty yards when line of scrimmage is in far side zone and yardline where ball was moved while
        /// penalty is enforced is in near side zone
        /// </summary>
        private static int GetPenaltyYardsMidwayToGoalLine(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            var playLineOfScrimmage = enforcementContext.Play.LineOfScrimmage;
            var penaltyEnforcementSpot = enforcementContext.PenaltiesAction.SpottedAt;

            // When the spotted line coincides with the line of scrimmage, no yards are applied.
            if (playLineOfScrimmage.IsEqual(penaltyEnforcementSpot, enforcementContext.FieldRules))
            {
                return 0;
            }

            // Half of the distance from the line of scrimmage to the defense's goal line,
            // truncated by integer division, so a distance of 5 gives 2.
            var enforcementSpotMidWayHalfYards = GetDistanceFromLineOfScrimmageTo(new YardLine(penalty.OffenseTeamId.GetOppositeTeam(), 0), penalty, enforcementContext) / 2;

            return enforcementSpotMidWayHalfYards;
        }

        private static int GetCappedPenaltyYards(YardLine enforcementYardLine, int penaltyYards, TeamId offensiveTeamId, PenaltyEnforcementContext enforcementContext)
        {
            var defensiveTeamId = offensiveTeamId.GetOppositeTeam();
            var fieldRules = enforcementContext.FieldRules;

            // Passes null as the spotted yard line, so the cap depends only on the enforcement
            // yard line, the yardage and the two teams.
            return enforcementYardLine.CalculatePenaltyYardsCapped(penaltyYards, defensiveTeamId, offensiveTeamId, null, fieldRules);
        }

        private static int GetDistanceFromLineOfScrimmageTo(YardLine destinationYardLine, Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            var playLineOfScrimmage = enforcementContext.Play.LineOfScrimmage;
            var offenseTeamId = penalty.OffenseTeamId;
            var fieldRules = enforcementContext.FieldRules;

            // Every distance in this class starts at the play's line of scrimmage and is oriented
            // by the penalty's offense team.
            return playLineOfScrimmage.GetDistanceOrDefault(destinationYardLine, offenseTeamId, fieldRules);
        }
    }
}
