/*
 * Turns each targeted pass of a play into a receiving record for its named receiver. For
 * completions it follows the receiver's carry to its end to add the distance, touchdown and yards
 * after the catch.
 */
using QuadeTra.LiveStats.Core;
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
        /// <summary>
        /// Every targeted pass gives its receiver a target; a completion adds the reception, the
        /// yards from the line of scrimmage to where the receiver's run ends, the yards after the
        /// catch and a touchdown. Try plays have no receiving statistics.
        /// </summary>
        internal ReceivingStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            if (play.PlayType == PlayType.Try)
            {
                return Array.Empty<ReceivingStatistics>();
            }

            var receptions = new List<ReceivingStatistics>();
            // Passes with no receiver, marked NoTarget, or with any result besides Complete or
            // Incomplete get no record at all.
            foreach (var pass in playActions.OfType<PassAction>().Where(x => x.ReceiverId != null && !x.NoTarget
                         && x.Result.In(PassResult.Complete, PassResult.Incomplete)))
            {
                var receiving = new ReceivingStatistics(pass.Id, pass.TeamId, new PlayerOrTeam(pass.ReceiverId))
                {
                    Target = true,
                    Reception = pass.Result == PassResult.Complete
                };

                if (receiving.Reception)
                {
                    // When no carry end is found, the catch spot is used, so yards after the catch
                    // are measured from the catch spot to itself and the distance is just line of
                    // scrimmage to catch.
                    var end = CarryEnd.Find(playActions, pass, pass.TeamId, out var touchdown) ?? pass.YardLine;
                    // The flag is fresh for each completion, so the helper below sets yards after
                    // the catch exactly once per reception.
                    var finishedYardsAfterCatch = false;
                    receiving.Distance = play.LineOfScrimmage.GetDistanceOrDefault(end, pass.TeamId, fieldRules);
                    receiving.Touchdown = touchdown;
                    UpdateYardsAfterCatch(receiving, pass.YardLine, end, fieldRules, ref finishedYardsAfterCatch);
                }

                receptions.Add(receiving);
            }

            return receptions.ToArray();
        }

        /// <summary>
        /// Does nothing for an incomplete pass or once the flag is set; otherwise it measures from
        /// the catch spot to the end spot in the receiving team's direction and sets the flag.
        /// </summary>
        private void UpdateYardsAfterCatch(ReceivingStatistics receivingStatistics, YardLine receivedAt,
            YardLine endYardLine, FieldRules fieldRules, ref bool finishedYardsAfterCatch)
        {
            if (receivingStatistics.Reception && !finishedYardsAfterCatch)
            {
                receivingStatistics.YardsAfterCatch = receivedAt.GetDistanceOrDefault(endYardLine,
                    receivingStatistics.TeamId, fieldRules);

                finishedYardsAfterCatch = true;
            }
        }
    }
}
