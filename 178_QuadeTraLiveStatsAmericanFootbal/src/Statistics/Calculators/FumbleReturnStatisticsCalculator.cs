/*
 * ReturnSource.Of decides which earlier action each return answers, and only returns that answer a
 * fumble or a recovery pass the filter. For each one, CarryEnd.Find walks forward for the
 * returning team to where the carry stops and whether it scored. GetDistanceOrDefault then
 * measures from the return's yard line to that end in the returning team's direction.
 */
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
    /// <summary>
    /// Builds a record for each return that follows a fumble or its recovery.
    /// </summary>
    class FumbleReturnStatisticsCalculator
    {
        internal FumbleReturnStatistics[] Calculate(Play play, Action.GameAction[] playActions, FieldRules fieldRules)
        {
            return playActions.OfType<ReturnAction>()
                .Where(x => ReturnSource.Of(playActions, x) is FumbleAction or RecoverAction)
                .Select(x =>
                {
                    var end = CarryEnd.Find(playActions, x, x.TeamId, out var touchdown);
                    // The record is keyed by the return action's id, not by the fumble's.
                    return new FumbleReturnStatistics(x.Id, x.TeamId, x.PlayerOrTeam)
                    {
                        Touchdown = touchdown,
                        Distance = x.YardLine.GetDistanceOrDefault(end, x.TeamId, fieldRules)
                    };
                })
                .ToArray();
        }
    }
}
