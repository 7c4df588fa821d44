/*
 * Produces one punt record per punt action in a play, reading the actions logged after each punt
 * to learn how it ended. Gross distance is measured from the line of scrimmage; net distance uses
 * the next play's starting spot, taken from the play-end service or, on a touchback, from the
 * ruleset's touchback yards. Whether the play ended inside the receiving team's twenty is decided
 * once over the whole play by a separate helper. Blocked punts keep their flags but get no
 * distances.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    class PuntStatisticsCalculator
    {
        private readonly IPlayEndService _playEndService;

        public PuntStatisticsCalculator(IPlayEndService playEndService)
        {
            _playEndService = playEndService;
        }

        /// <summary>
        /// Each punt runs from the line of scrimmage to where the ball is first touched, downed,
        /// caught or goes out of bounds, or to the receiving team's goal line on a touchback. The
        /// net distance runs to where the next play starts; a blocked punt has no distance.
        /// </summary>
        internal PuntStatistics[] Calculate(Play play, GameAction[] playActions, ILeagueRuleset leagueRuleset)
        {
            var punts = new List<PuntStatistics>();
            foreach (var punt in playActions.OfType<PuntAction>())
            {
                var receivingTeam = punt.TeamId.GetOppositeTeam();
                // SkipWhile finds this punt by id in log order and Skip(1) drops the punt itself,
                // leaving only what happened after it.
                var afterPunt = playActions.SkipWhile(x => x.Id != punt.Id).Skip(1).ToArray();
                // OutOfBounds checks only the very next action, while Touchback and FairCatch
                // accept any later action, even one after a second punt. IsInsideTwenty ignores
                // the punt and gives the same value for every punt in the play.
                var statistics = new PuntStatistics(punt.TeamId, punt.Punter, punt.Id)
                {
                    Blocked = punt.Blocked,
                    Touchback = afterPunt.Any(x => x is TouchbackAction),
                    FairCatch = afterPunt.Any(x => x is FairCatchAction),
                    OutOfBounds = afterPunt.FirstOrDefault() is OutOfBoundsAction,
                    IsInsideTwenty = IsInsideTwenty(playActions, play.TeamId, leagueRuleset.Field)
                };

                if (!punt.Blocked)
                {
                    // The first later action carrying a non-null yard line is taken as where the
                    // ball stopped; with none, until is null.
                    var until = statistics.Touchback
                        ? new YardLine(receivingTeam)
                        : afterPunt.OfType<IActionWithYardLine>().FirstOrDefault(x => x.YardLine != null)?.YardLine;
                    // On a touchback the next line of scrimmage comes from the ruleset's touchback
                    // yards on the receiving side, not from the play-end service.
                    var nextLineOfScrimmage = statistics.Touchback
                        ? new YardLine(receivingTeam, leagueRuleset.GameAction.Touchback.Yards)
                        : _playEndService.GetNextPlayDefinition(play, playActions, leagueRuleset)?.PreviousEnd;
                    // Both distances run from the same line of scrimmage and are measured in the
                    // punting team's direction.
                    statistics.Distance = play.LineOfScrimmage.GetDistanceOrDefault(until, punt.TeamId, leagueRuleset.Field);
                    statistics.NetDistance = play.LineOfScrimmage.GetDistanceOrDefault(nextLineOfScrimmage, punt.TeamId, leagueRuleset.Field);
                }

                punts.Add(statistics);
            }

            return punts.ToArray();
        }

        private bool IsInsideTwenty(GameAction[] playActions, TeamId playTeamId,
            FieldRules fieldRules)
        {
            // Only the last play-ending action that ends the play for the kicking team sets the
            // spot; no such action, or a touchdown, means not inside the twenty.
            IPlayEndingAction playEndAction = playActions.OfType<IPlayEndingAction>()
                .LastOrDefault(x => x.EndsPlay(playTeamId));

            if (playEndAction is null || playEndAction is TouchdownAction)
            {
                return false;
            }

            // Starts as a default yard line, which stays in place when a penalty has no
            // enforcement spot or an unhandled spot value.
            var kickAt = new YardLine();

            // A penalty ending uses the spot its enforcement spot names: the succeeding spot, the
            // dead-ball spot or the spot where it was marked.
            if (playEndAction is PenaltiesAction penalties)
            {
                if (penalties.EnforcementSpot != null)
                {
                    switch (penalties.EnforcementSpot.Value)
                    {
                        case PenaltyEnforcementSpot.SucceedingSpot:
                            kickAt = penalties.SucceedingSpot;
                            break;
                        case PenaltyEnforcementSpot.DeadBallSpot:
                            kickAt = penalties.DeadBallSpot;
                            break;
                        case PenaltyEnforcementSpot.OtherSpot:
                            kickAt = penalties.SpottedAt;
                            break;
                    }
                }
            }

            // This check runs after the penalty branch, so for any non-safety ending action that
            // carries a yard line, that line overrides the penalty spot.
            if (playEndAction.Type != ActionType.Safety && playEndAction is IActionWithYardLine yardLineAction)
            {
                kickAt = yardLineAction.YardLine;
            }

            // A safety is placed at its end zone instead of at any yard line the action carries.
            if (playEndAction is SafetyAction safeyAction)
            {
                kickAt = new YardLine(safeyAction.EndZone);
            }

            // The range runs from the receiving team's line built with no yard value to that
            // team's 19, and IsBetween is evaluated in the kicking team's direction.
            var twentyYardLineEnd = new YardLine(playTeamId.GetOppositeTeam());
            var twentyYardLineStart = new YardLine(playTeamId.GetOppositeTeam(), 19);

            // A null spot, from an ending action or penalty spot that has no yard line, counts as
            // not inside the twenty.
            return kickAt != null && kickAt.IsBetween(twentyYardLineEnd, twentyYardLineStart, playTeamId, fieldRules);
        }
    }
}
