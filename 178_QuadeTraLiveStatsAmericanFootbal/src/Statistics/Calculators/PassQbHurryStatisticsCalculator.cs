/*
 * Walks every pass action, not only the first, so each hurried pass on a play adds its own records
 * for the defense.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Credits each defender who hurried the quarterback on a pass; a hurry with no player is
    /// credited to the defending team.
    /// </summary>
    public class PassQbHurryStatisticsCalculator
    {
        internal PassQbHurryStatistics[] Calculate(Play play, GameAction[] playActions)
        {
            var hurries = new List<PassQbHurryStatistics>();
            foreach (var pass in playActions.OfType<PassAction>().Where(x => x.IsQbHurried))
            {
                var defense = pass.TeamId.GetOppositeTeam();
                // Up to two named hurriers are kept; e.g. ids 12 and null leave just 12, giving
                // one record.
                var hurriedBy = new[] { pass.QbHurriedByPlayerId, pass.QbHurriedBySecondPlayerId }.Where(x => x != null).ToArray();
                if (hurriedBy.Length == 0)
                {
                    // The team record is added only when neither id is set.
                    hurries.Add(new PassQbHurryStatistics(defense, new PlayerOrTeam(null, true)));
                }

                // With no named hurriers this adds nothing, so the team record stands alone.
                hurries.AddRange(hurriedBy.Select(x => new PassQbHurryStatistics(defense, new PlayerOrTeam(x))));
            }

            return hurries.ToArray();
        }
    }
}
