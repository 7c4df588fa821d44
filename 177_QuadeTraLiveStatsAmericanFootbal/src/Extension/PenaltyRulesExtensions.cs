/*
 * Looks up the penalty description for a reason in the league's penalty rules, turning a missing
 * entry into an exception.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension
{
    public static class PenaltyRulesExtensions
    {
        public static PenaltyDescription GetPenaltyDescription(this PenaltyRules penaltyRules, PenaltyReason reason)
        {
            // Array.Find returns the first match, so when reasons repeat, later entries are never
            // reached.
            var description = Array.Find(penaltyRules.PenaltyDescriptions, penalty => penalty.Reason == reason);
            if (description == null)
            {
                throw new NotSupportedException($"{reason} penalty is not supported.");
            }

            return description;
        }
    }
}
