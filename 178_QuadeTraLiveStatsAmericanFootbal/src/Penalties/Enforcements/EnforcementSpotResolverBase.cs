/*
 * Maps a penalties action's enforcement spot to the yard line from which yardage is measured.
 * GetEnforcementYardLine sends each spot kind to a virtual hook that subclasses can override. With
 * no spot set, it falls back to the play's line of scrimmage. For OtherSpot, the spotted line is
 * used unless it is missing or the line of scrimmage compares as greater than it, and no penalty
 * in the action requires a spot foul.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements
{
    public class EnforcementSpotResolverBase :
        IEnforcementSpotResolver
    {
        /// <summary>
        /// The protected constructor lets only subclasses such as NflEnforcementSpotResolver create
        /// instances.
        /// </summary>
        protected EnforcementSpotResolverBase() { }

        public YardLine GetEnforcementYardLine(PenaltyEnforcementContext context) 
        {
            var spot = context.PenaltiesAction.EnforcementSpot;
            YardLine enforcementYardLine;

            if (spot != null)
            {
                switch (spot)
                {
                    case PenaltyEnforcementSpot.PreviousSpot:
                        enforcementYardLine = GetPreviousSpot(context);
                        break;
                    case PenaltyEnforcementSpot.SucceedingSpot:
                        enforcementYardLine = GetSucceedingSpot(context);
                        break;
                    case PenaltyEnforcementSpot.DeadBallSpot:
                        enforcementYardLine = GetDeadBallSpot(context);
                        break;
                    case PenaltyEnforcementSpot.OtherSpot:
                        enforcementYardLine = GetOtherSpot(context);
                        break;
                    default:
                        // An enum value not handled above raises ArgumentOutOfRangeException
                        // instead of picking a spot.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                enforcementYardLine = context.Play.LineOfScrimmage;
            }

            return enforcementYardLine;
        }

        protected virtual YardLine GetPreviousSpot(PenaltyEnforcementContext context)
        {
            return context.Play.LineOfScrimmage;
        }

        protected virtual YardLine GetSucceedingSpot(PenaltyEnforcementContext context)
        {
            // The succeeding spot is the yard line where the play ended.
            return context.GetEndingYardLine();
        }

        protected virtual YardLine GetDeadBallSpot(PenaltyEnforcementContext context)
        {
            return context.DeadBallSpot;
        }

        protected virtual YardLine GetOtherSpot(PenaltyEnforcementContext context)
        {
            var spottedYardLine = context.PenaltiesAction.SpottedAt;
            var lineOfScrimmage = context.Play.LineOfScrimmage;
            // A missing spotted line is treated like one on the far side, which sends it to the
            // line of scrimmage unless a spot foul is required.
            var isFarSideLineOfScrimmage = spottedYardLine == null || lineOfScrimmage.IsGreater(spottedYardLine, context.Play.TeamId, context.FieldRules);

            // When a penalty requires a spot foul, the spotted line is returned as is, even if it
            // is null.
            if (isFarSideLineOfScrimmage && !IsApplicableForOtherSpot(context))
            {
                return lineOfScrimmage;
            }

            return spottedYardLine;
        }

        /// <summary>
        /// configured by deafult, depends on league, derived class to drive
        /// </summary>
        protected virtual bool IsApplicableForOtherSpot(PenaltyEnforcementContext context)
        {
            // A null config counts as not required, and an empty penalty list gives false.
            return context.PenaltiesAction.Penalties.Any(x =>
            {
                var config = x.GetConfig(context.PenaltyRules);
                return config?.SpotFoulConfig == PenaltySpotFoulConfig.Required;
            });
        }
    }
}
