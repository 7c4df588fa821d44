/*
 * Limits punt return statistics to snap plays: any other play type gets an empty array, and snap
 * plays use the shared kick return logic of the base class unchanged.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    class PuntReturnStatisticsCalculator : KickReturnStatisticsCalculatorBase
    {
        internal override KickReturnStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            // Any play type other than Snap yields no punt returns, even if its actions include a
            // return.
            if (play.PlayType != PlayType.Snap)
            {
                return Array.Empty<KickReturnStatistics>();
            }

            return base.Calculate(play, playActions, fieldRules);
        }
    }
}
