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
    /// Builds a record for each return that is no interception, fumble, kickoff or punt return:
    /// the return of a missed or blocked field goal, or of a blocked punt.
    /// </summary>
    class MiscellaneousStatisticsCalculator
    {
        internal MiscellaneousStatistics[] Calculate(Play play, Action.GameAction[] playActions, FieldRules fieldRules)
        {
            return playActions.OfType<ReturnAction>()
                .Where(x => ReturnSource.Of(playActions, x) is FieldGoalAction or PuntAction { Blocked: true })
                .Select(x =>
                {
                    var end = CarryEnd.Find(playActions, x, x.TeamId, out var touchdown);
                    return new MiscellaneousStatistics(x.TeamId, x.PlayerOrTeam, x.Id)
                    {
                        Touchdown = touchdown,
                        Yards = x.YardLine.GetDistanceOrDefault(end, x.TeamId, fieldRules)
                    };
                })
                .ToArray();
        }
    }
}
