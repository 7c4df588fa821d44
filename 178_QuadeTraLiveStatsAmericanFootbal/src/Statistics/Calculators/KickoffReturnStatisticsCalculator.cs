/*
 * Narrows the base class's shared kick return walk to kickoffs, overriding its virtual Calculate
 * as a guard in front of it.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using Action = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    class KickoffReturnStatisticsCalculator : KickReturnStatisticsCalculatorBase
    {
        internal override KickReturnStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            // The out-of-bounds check scans every action, so a decision on any of them empties the
            // result even when a return was logged before it.
            if (play.PlayType != QuadeTra.LiveStats.AmericanFootball.Domain.Shared.PlayType.Kickoff ||
                playActions.Any(x => x is OutOfBoundsAction outOfBoundsAction && outOfBoundsAction.Decision.HasValue) == true)
            {
                // Plays that are not kickoffs, and kickoffs with an out of bounds decision,
                // produce no return statistics.
                return System.Array.Empty<KickReturnStatistics>();
            }

            // The base walk takes the returning team as the opposite of play.TeamId, the kicking
            // team.
            return base.Calculate(play, playActions, fieldRules);
        }
    }
}
