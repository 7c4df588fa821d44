using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    public class ReceivingStatisticsCalculator
    {
        private void UpdateYardsAfterCatch(ReceivingStatistics receivingStatistics, YardLine receivedAt,
            YardLine endYardLine, FieldRules fieldRules, ref bool finishedYardsAfterCatch)
        {
            // Only the first call for a reception sets yards after catch; the ref flag blocks any
            // later action from overwriting it.
            if (receivingStatistics.Reception && !finishedYardsAfterCatch)
            {
                receivingStatistics.YardsAfterCatch = receivedAt.GetDistanceOrDefault(endYardLine,
                    receivingStatistics.TeamId, fieldRules);

                finishedYardsAfterCatch = true;
            }
        }
    }
}
