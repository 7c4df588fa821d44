/*
 * Builds the rush records for one play. Every rush action and every pass ending in a sack or a
 * sack fumble adds one record, in the order the actions appear. Each rush's end spot and touchdown
 * flag come from CarryEnd.Find, while a sack is measured to the pass action's own yard line. All
 * distances start at the play's line of scrimmage and go through GetDistanceOrDefault with the
 * acting team and field rules.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    internal class RushStatisticsCalculator
    {
        /// <summary>
        /// A missing player or team becomes new PlayerOrTeam(null, true), so every record gets a
        /// non-null subject.
        /// </summary>
        private RushStatistics CreateRushStatistic(
            TeamId teamId,
            PlayerOrTeam playerOrTeam,
            Guid actionId) =>
            new RushStatistics(teamId, playerOrTeam ?? new PlayerOrTeam(null, true)) { ActionId = actionId };
    
        /// <summary>
        /// Each rush runs from the line of scrimmage to where the carry ends; a sacked pass counts
        /// as a rush by the passer to the sack spot. Try plays have no rushing statistics.
        /// </summary>
        internal RushStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            if (play.PlayType == PlayType.Try)
            {
                return Array.Empty<RushStatistics>();
            }

            var rushes = new List<RushStatistics>();
            foreach (var action in playActions)
            {
                if (action is RushAction rushAction)
                {
                    // Find is given the whole action array and the starting rush, so it can look
                    // at later actions in the same play to fix where this carry stops.
                    var end = CarryEnd.Find(playActions, rushAction, rushAction.TeamId, out var touchdown);
                    var rush = CreateRushStatistic(rushAction.TeamId, rushAction.PlayerOrTeam, rushAction.Id);
                    rush.StartedRush = true;
                    rush.Touchdown = touchdown;
                    // The distance is measured for the rushing team's side, from the line of
                    // scrimmage to the carry's end.
                    rush.Distance = play.LineOfScrimmage.GetDistanceOrDefault(end, rushAction.TeamId, fieldRules);
                    rushes.Add(rush);
                }
                else if (action is PassAction passAction && passAction.Result.In(PassResult.Sack, PassResult.SackFumble))
                {
                    // For a sack, Touchdown is never set, so it keeps its default value.
                    var rush = CreateRushStatistic(passAction.TeamId, passAction.PlayerOrTeam, passAction.Id);
                    rush.StartedRush = true;
                    rush.Distance = play.LineOfScrimmage.GetDistanceOrDefault(passAction.YardLine, passAction.TeamId, fieldRules);
                    rushes.Add(rush);
                }
            }

            return rushes.ToArray();
        }
}
}
