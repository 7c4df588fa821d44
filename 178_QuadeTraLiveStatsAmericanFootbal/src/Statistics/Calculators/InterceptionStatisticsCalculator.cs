using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Credits the interceptor of each intercepted pass. The return that follows, if any, gives
    /// the distance and the touchdown, and its id keys the record, so the play-by-play finds the
    /// return yards by the return action.
    /// </summary>
    class InterceptionStatisticsCalculator
    {
        internal InterceptionStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            var interceptions = new List<InterceptionStatistics>();
            foreach (var pass in playActions.OfType<PassAction>().Where(x => x.Result == PassResult.Intercepted))
            {
                var defense = pass.TeamId.GetOppositeTeam();
                var returnAction = playActions.OfType<ReturnAction>()
                    .FirstOrDefault(x => x.TeamId == defense && ReturnSource.Of(playActions, x) == pass);
                GameAction start = (GameAction)returnAction ?? pass;
                var end = CarryEnd.Find(playActions, start, defense, out var touchdown);
                interceptions.Add(new InterceptionStatistics(defense, new PlayerOrTeam(pass.InterceptedByPlayerId), start.Id)
                {
                    Intercepted = true,
                    Touchdown = touchdown,
                    Distance = (returnAction?.YardLine ?? pass.YardLine).GetDistanceOrDefault(end, defense, fieldRules)
                });
            }

            return interceptions.ToArray();
        }
    }
}
