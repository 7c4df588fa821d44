/*
 * Summarises a kickoff for the kicking team. Calculate walks the actions once: the kick spot comes
 * from the kickoff action, and the end spot plus the touchback, out-of-bounds, fair-catch or
 * onside flags come from later actions. The walk stops once both spots are known. The next line of
 * scrimmage starts from IPlayEndService and is replaced by touchback or fair-catch rules, or
 * cleared by an onside recovery.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    class KickoffStatisticsCalculator
    {
        private readonly IPlayEndService _playEndService;

        public KickoffStatisticsCalculator(IPlayEndService playEndService)
        {
            _playEndService = playEndService;
        }

        /// <summary>
        /// Returns null for non-kickoff plays and for any play where no taken kickoff action set
        /// the kick spot.
        /// </summary>
        internal KickoffStatistics Calculate(Play play, GameAction[] playActions, ILeagueRuleset leagueRuleset)
        {
            if (play.PlayType != PlayType.Kickoff)
            {
                return null;
            }

            long? kickerId = null;
            YardLine dueTo = null;
            YardLine until = null;
            var isTouchback = false;
            var wasOutOfBounds = false;
            var wasFairCatch = false;
            var wasOnside = false;
            var kickoffDidNotGoToKickingTeam = false;
            // The play end service is skipped for an empty action list; its PreviousEnd feeds
            // NetDistance.
            var nextLineOfScrimmage = playActions.Any() ? _playEndService.GetNextPlayDefinition(play, playActions, leagueRuleset, null)?.PreviousEnd : null;
            foreach (var action in playActions)
            {
                if (action is KickoffAction kickoffAction)
                {
                    // An untaken kickoff stops the walk before dueTo is set, so the method returns
                    // null.
                    if (!kickoffAction.WasTaken)
                    {
                        break;
                    }

                    dueTo = kickoffAction.YardLine;

                    if (kickoffAction.IsOnside == true)
                    {
                        wasOnside = true;
                        if (kickoffAction.OnsideRecoverTeamId != null)
                        {
                            kickoffDidNotGoToKickingTeam = kickoffAction.OnsideRecoverTeamId == kickoffAction.TeamId;
                            until = kickoffAction.OnsideRecoverYardLine;
                            // Clearing the next line leaves NetDistance to GetDistanceOrDefault's
                            // null-end case.
                            nextLineOfScrimmage = null;
                            break;
                        }
                    }
                    else
                    {
                        // Only non-onside kickoffs credit a kicker; onside kicks keep kickerId
                        // null.
                        kickerId = kickoffAction.KickerId;
                    }
                }
                else if (action is TouchbackAction)
                {
                    isTouchback = true;
                    // The receiving team's zero line ends the kick, and the next play starts the
                    // ruleset's touchback yards from it; e.g. 25 gives the receiving team's 25.
                    until = new YardLine(play.TeamId.GetOppositeTeam(), 0);
                    nextLineOfScrimmage = new YardLine(play.TeamId.GetOppositeTeam(),
                        leagueRuleset.GameAction.Touchback.KickOffYards);
                }
                else if (action is OutOfBoundsAction outOfBoundsAction)
                {
                    wasOutOfBounds = true;
                    until = outOfBoundsAction.YardLine;
                }
                else if (action is FairCatchAction fairCatchAction)
                {
                    wasFairCatch = true;
                    until = fairCatchAction.YardLine;
                    if (until != null)
                    {
                        nextLineOfScrimmage = fairCatchAction.GetNextLineOfScrimmage(until.TeamId,
                            leagueRuleset.GameAction.FairCatch.IsTreatedAsTouchback,
                            leagueRuleset.GameAction.FairCatch.Yards);
                    }
                }
                else if (action is IActionWithYardLine actionWithYardLine)
                {
                    // Any other action with a yard line gives the end spot, overwriting earlier
                    // ones until the break below fires.
                    until = actionWithYardLine.YardLine;
                }

                // Once the kick spot is set, the first action after it that gives an end spot ends
                // the walk.
                if (dueTo != null && until != null)
                {
                    break;
                }
            }

            if (dueTo == null)
            {
                return null;
            }

            // Distance runs from the kick spot to the end spot, and NetDistance from the kick spot
            // to the next line of scrimmage, both measured for the kicking team.
            return new KickoffStatistics
            {
                TeamId = play.TeamId,
                PlayerOrTeam = new PlayerOrTeam(kickerId),
                Distance = until.GetYardDistance(dueTo, play.TeamId, leagueRuleset.Field),
                NetDistance =
                    dueTo.GetDistanceOrDefault(nextLineOfScrimmage, play.TeamId, leagueRuleset.Field),
                Touchback = isTouchback,
                OutOfBounds = wasOutOfBounds,
                FairCatch = wasFairCatch,
                Onside = wasOnside,
                OnsideRecoveredByKickingTeam = kickoffDidNotGoToKickingTeam
            };
        }
    }
}
