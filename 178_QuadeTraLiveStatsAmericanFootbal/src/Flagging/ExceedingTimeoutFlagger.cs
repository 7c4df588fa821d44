/*
 * Flags timeout actions that go over a team's allowed number of timeouts. When a timeout changes,
 * it reads the fixture's game type and league ruleset and picks the limit: per half in regular
 * periods, per overtime period otherwise. It then gathers the timeouts of the same half or
 * overtime period, counts them per team in the order of metadata.Actions, and sets or clears the
 * exceeded flag on each. The result is a lazy iterator, so no flags are touched until the caller
 * enumerates it.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class ExceedingTimeoutFlagger : IGameActionFlagger
    {
        private readonly ILeagueRulesetService _leagueRulesetService;
        private readonly IGameSetupService _gameSetupService;

        public ExceedingTimeoutFlagger(ILeagueRulesetService leagueRulesetService, IGameSetupService gameSetupService)
        {
            Core.Guard.ArgumentNotNull(leagueRulesetService, nameof(leagueRulesetService));
            _leagueRulesetService = leagueRulesetService;
            _gameSetupService = gameSetupService;
        }

        public bool IsApplicable(GameAction action)
        {
            // Only timeout actions reach UpdateGameActionFlags; every other action type is left to
            // other flaggers.
            return action.Type == ActionType.Timeout;
        }

        public IEnumerable<GameAction> UpdateGameActionFlags(GameAction modifiedGameAction, FlaggerMetadata metadata)
        {
            var gameType = _gameSetupService.GetGameDetails(metadata.FixtureId).GameType;
            var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(metadata.FixtureId);
            // The period of the changed timeout decides which rule applies. The rest of its half
            // or overtime period is re-flagged along with it.
            var timeoutLimit = modifiedGameAction.Period.IsRegular()
                ? leagueRuleset.Timeout.LimitPerHalf
                : leagueRuleset.Overtime.GetGameTypeOvertimeRules(gameType).TimeoutLimitPerPeriod;

            // Counting runs in array order, so only the timeouts after the limit are flagged.
            // Example: limit 3 and four team one timeouts in periods 1 and 2 give counts 1, 2, 3,
            // 4, and only the fourth gets true.
            var timeoutGameActions = SelectAffectedTimeouts(modifiedGameAction.Period, metadata.Actions);
            var teamOneTimeouts = 0;
            var teamTwoTimeouts = 0;
            foreach (var timeoutGameAction in timeoutGameActions)
            {
                var exceededTeamLimit = false;
                // A timeout with a team id other than TeamOne or TeamTwo is not counted and has
                // its flag set to false.
                if (timeoutGameAction.TeamId == TeamId.TeamOne)
                {
                    teamOneTimeouts += 1;
                    exceededTeamLimit = teamOneTimeouts > timeoutLimit;
                }
                else if (timeoutGameAction.TeamId == TeamId.TeamTwo)
                {
                    teamTwoTimeouts += 1;
                    exceededTeamLimit = teamTwoTimeouts > timeoutLimit;
                }

                // When TryUpdateFlag returns false the action is skipped, so only actions it
                // reports as updated reach the caller.
                if (!timeoutGameAction.TryUpdateFlag(Resources.Flag_ExceededTimeoutFlag, exceededTeamLimit))
                {
                    continue;
                }

                yield return timeoutGameAction;
            }
        }

        /// <summary>
        /// Regular periods 1 and 2 form one half and 3 and 4 the other. Any other period, including
        /// overtime, is matched only by its own number. The period type must also match.
        /// </summary>
        private static TimeoutAction[] SelectAffectedTimeouts(Period period, GameAction[] gameActions)
        {
            var affectedPeriods = new[] { period.Number };
            if (period.IsRegular())
            {
                if (period.Number.In(1, 2))
                {
                    affectedPeriods = new[] { 1, 2 };
                }

                if (period.Number.In(3, 4))
                {
                    affectedPeriods = new[] { 3, 4 };
                }
            }

            return gameActions.OfType<TimeoutAction>().Where(x => x.Period.Type == period.Type && x.Period.Number.In(affectedPeriods)).ToArray();
        }
    }
}
