using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Credits the defender who broke up the play's pass; a break-up with no player is credited to
    /// the defending team.
    /// </summary>
    public class PassBreakUpStatisticsCalculator
    {
        internal PassBreakUpStatistics Calculate(Play play, GameAction[] playActions)
        {
            var pass = playActions.OfType<PassAction>().FirstOrDefault(x => x.IsBrokenUp);
            return pass == null
                ? null
                : new PassBreakUpStatistics(pass.TeamId.GetOppositeTeam(), new PlayerOrTeam(pass.BrokenUpByPlayerId, pass.BrokenUpByPlayerId == null));
        }
    }
}
