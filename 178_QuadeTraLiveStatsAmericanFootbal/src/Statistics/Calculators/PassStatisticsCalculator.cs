/*
 * The pass result picks one of three branches that fill the yard fields. CarryEnd.Find supplies
 * where the receiver's carry stops and whether it scored. GetDistanceOrDefault measures every span
 * from the line of scrimmage in the passing team's direction.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using Action=QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Builds the statistics of the play's first pass. A completion counts the yards from the line
    /// of scrimmage to where the receiver's run ends; a sack counts its lost yards apart, since the
    /// sack itself is recorded as a rush. Try plays have no passing statistics.
    /// </summary>
    class PassStatisticsCalculator
    {
        internal PassStatistics Calculate(Play play, Action.GameAction[] playActions, FieldRules fieldRules)
        {
            // Only the first pass action is used; later passes on the play are ignored here.
            var pass = playActions.OfType<PassAction>().FirstOrDefault();
            if (pass == null || play.PlayType == PlayType.Try)
            {
                return null;
            }

            var statistics = new PassStatistics(pass.TeamId, pass.PlayerOrTeam)
            {
                ActionId = pass.Id,
                Direction = pass.Direction,
                Completed = pass.Result == PassResult.Complete,
                Intercepted = pass.Result == PassResult.Intercepted,
                Sacked = pass.Result.In(PassResult.Sack, PassResult.SackFumble)
            };

            // Sacked covers both plain sacks and sack fumbles; an incomplete pass fills no yard
            // fields.
            if (statistics.Completed)
            {
                var end = CarryEnd.Find(playActions, pass, pass.TeamId, out var touchdown);
                statistics.AirTravelDistance = play.LineOfScrimmage.GetDistanceOrDefault(pass.YardLine, pass.TeamId, fieldRules);
                statistics.BehindLoS = statistics.AirTravelDistance < 0;
                // Without a carry end the catch spot is used; e.g. scrimmage at own 30, catch at
                // own 40 and run ending at own 55 give AirTravelDistance 10 and Distance 25.
                statistics.Distance = play.LineOfScrimmage.GetDistanceOrDefault(end ?? pass.YardLine, pass.TeamId, fieldRules);
                statistics.Touchdown = touchdown;
            }
            else if (statistics.Sacked)
            {
                // Negated so a loss reads positive; e.g. scrimmage at own 30 and sack at own 22
                // give a distance of -8 and SackedYards 8.
                statistics.SackedYards = -play.LineOfScrimmage.GetDistanceOrDefault(pass.YardLine, pass.TeamId, fieldRules);
            }
            else if (statistics.Intercepted)
            {
                statistics.InterceptedAtYardLine = pass.YardLine;
            }

            return statistics;
        }
    }
}
