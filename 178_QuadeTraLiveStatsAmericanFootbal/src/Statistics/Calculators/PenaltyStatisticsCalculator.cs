/*
 * Builds the penalty entries for one play from two sources in its action list. The first is a
 * kickoff that went out of bounds, counted when its decision is a retry or added yards. The second
 * is the accepted, complete penalties of the first penalties action, counted only once that action
 * has an enforcement spot. Each entry holds the penalized team, the penalty's id and its applied
 * yards. The result is an empty array, not null, when neither source applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    internal class PenaltyStatisticsCalculator
    {
        public PenaltyStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            var penalties = new List<PenaltyStatistics>();

            // The kickoff out-of-bounds entry is added before the accepted penalties, so when both
            // apply it comes first in the array.
            if (TryGetKickoffOutOfBoundsPenaltyData(playActions, out OutOfBoundsAction outOfBounds))
            {
                // The yards come from the action itself, measured against this play's line of
                // scrimmage with the league's field rules.
                var penaltyYards = (outOfBounds).GetAppliedPenaltyYards(play.LineOfScrimmage, fieldRules);
                penalties.Add(new PenaltyStatistics(outOfBounds.TeamId)
                {
                    PenaltyId = outOfBounds.Id,
                    Yards = penaltyYards
                });

            }

            if (TryGetPenaltyData(playActions, out Penalty[] accepted))
            {
                foreach (var penalty in accepted)
                {
                    // An accepted penalty with no team can't be credited to a team, so it is
                    // skipped instead of failing on .Value below.
                    if (penalty.TeamId == null)
                    {
                        continue;
                    }

                    penalties.Add(new PenaltyStatistics(penalty.TeamId.Value)
                    {
                        PenaltyId = penalty.Id,
                        Yards = penalty.AppliedYards
                    });
                }
            }

            return penalties.ToArray();
        }

        /// <remarks>When Out of bounds is a penalty, it is used as data for penalty statistics</remarks>
        private static bool TryGetKickoffOutOfBoundsPenaltyData(GameAction[] playActions, out OutOfBoundsAction outOfBounds)
        {
            // Only the first action typed OutOfBounds is examined; if that action is not an
            // OutOfBoundsAction instance, the cast gives null and no entry is made.
            outOfBounds = playActions.FirstOrDefault(x => x.Type == ActionType.OutOfBounds) as OutOfBoundsAction;

            // With a null decision the conditional In call yields null, which is not equal to
            // true, so an undecided kickoff out of bounds adds no entry.
            return outOfBounds is { KickoffOutOfBounds: true } &&
                   outOfBounds.Decision?.In(OutOfBoundsKickoffDecision.RetryKick, OutOfBoundsKickoffDecision.AddYardsToOutOfBounds) == true;
        }

        /// <remarks>Penalties are measured when they have a <see cref="PenaltyDecision.Accepted"/> decision</remarks>
        private static bool TryGetPenaltyData(IEnumerable<GameAction> playActions, out Penalty[] acceptedPenalties)
        {
            PenaltiesAction penaltiesAction = playActions.OfType<PenaltiesAction>().FirstOrDefault();
            // Set before the early return so the out value is never null, even when the method
            // returns false.
            acceptedPenalties = Array.Empty<Penalty>();

            // Without an enforcement spot no penalties from this action are counted at all,
            // whatever their decisions are.
            if (penaltiesAction == null || penaltiesAction.EnforcementSpot == null)
            {
                return false;
            }

            // Only entries that are complete and Accepted are kept; the method still returns true
            // when none match, leaving an empty array.
            acceptedPenalties = penaltiesAction.Penalties.Where(x =>
            x.IsEntryComplete()
            && x.Decision == PenaltyDecision.Accepted).ToArray();

            return true;
        }
    }
}
