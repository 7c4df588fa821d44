/*
 * Checks actions in overtime periods against the fixture's overtime rules for its game type and
 * sets or clears two flags. One marks a game clock beyond the overtime period length. The other
 * marks a touchdown or field goal on a Try play when extra point attempts are disabled. Both
 * updates run before the result is checked, and the action is yielded once if either changed.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    public class OvertimeGameActionFlagger : IGameActionFlagger
    {
        private readonly ILeagueRulesetService _leagueRulesetService;
        private readonly IGameSetupService _gameSetupService;

        public OvertimeGameActionFlagger(
            ILeagueRulesetService leagueRulesetService,
            IGameSetupService gameSetupService)
        {
            _leagueRulesetService = leagueRulesetService;
            _gameSetupService = gameSetupService;
        }

        public bool IsApplicable(GameAction action)
        {
            return action.Period.IsOvertime();
        }

        public IEnumerable<GameAction> UpdateGameActionFlags(GameAction modifiedGameAction,
            FlaggerMetadata flaggerMetadata)
        {
            // The game type picks which overtime rules apply within the fixture's league ruleset.
            var gameType = _gameSetupService.GetGameDetails(flaggerMetadata.FixtureId).GameType;
            var overtimeRules = _leagueRulesetService.GetLeagueRuleset(flaggerMetadata.FixtureId).Overtime
                .GetGameTypeOvertimeRules(gameType);

            // Both results are stored in locals before they are combined, so the second update
            // runs even when the first returned true.
            var gameClockSet = TryUpdateGameClockIsAfterEndFlag(overtimeRules, modifiedGameAction);
            var extraPointSet = TryUpdateExtraPointAttemptAfterTouchdownFlag(
                overtimeRules,
                modifiedGameAction,
                flaggerMetadata
            );

            if (gameClockSet || extraPointSet)
            {
                yield return modifiedGameAction;
            }
        }

        private static bool TryUpdateGameClockIsAfterEndFlag(
            GameTypeOvertimeRules overtimeRules,
            GameAction modifiedGameAction
        )
        {
            // With no period length configured, the clock flag is left as it is and no change is
            // reported.
            if (overtimeRules.PeriodLengthMinutes == null)
            {
                return false;
            }

            // For example, PeriodLengthMinutes 10 gives 600000 ms, so a clock of 10:00.001 sets
            // the flag and exactly 10:00 does not.
            double overtimeActionClockMilliseconds = TimeSpan
                .FromMinutes(overtimeRules.PeriodLengthMinutes.Value)
                .TotalMilliseconds;

            bool hasGameClockAfterGameEnd = modifiedGameAction.GameClock.TotalMilliseconds >
                                            overtimeActionClockMilliseconds;

            return modifiedGameAction.TryUpdateFlag(
                Properties.Resources.Flag_OvertimeActionClockIsAfterEnd,
                hasGameClockAfterGameEnd
            );
        }

        private static bool TryUpdateExtraPointAttemptAfterTouchdownFlag(
            GameTypeOvertimeRules overtimeRules,
            GameAction modifiedGameAction,
            FlaggerMetadata flaggerMetadata
        )
        {
            // When extra point attempts are enabled the value is false, so the flag is cleared
            // rather than left unchanged.
            bool extraPointAttemptAfterTryAttempted = !overtimeRules.IsExtraPointAttemptEnabled &&
                                                      IsExtraPointAttemptAfterTry(
                                                          modifiedGameAction,
                                                          flaggerMetadata
                                                      );

            return modifiedGameAction.TryUpdateFlag(
                Properties.Resources.Flag_OvertimeActionPointAfterTryWasAttempted,
                extraPointAttemptAfterTryAttempted
            );
        }

        private static bool IsExtraPointAttemptAfterTry(GameAction gameAction, FlaggerMetadata flaggerMetadata)
        {
            bool isTouchdown = gameAction.Type == ActionType.Touchdown;
            // A field goal counts as an extra point result only when it also belongs to a Try
            // play.
            bool isExtraPointResult = gameAction.Type == ActionType.FieldGoal;

            return (isTouchdown || isExtraPointResult) && IsTryPlayGameAction(gameAction, flaggerMetadata);
        }

        private static bool IsTryPlayGameAction(GameAction gameAction, FlaggerMetadata flaggerMetadata)
        {
            // Actions that are not PlayGameAction never count as belonging to a Try play.
            return gameAction is PlayGameAction playGameAction && IsTryPlayGameAction(playGameAction, flaggerMetadata);
        }

        private static bool IsTryPlayGameAction(PlayGameAction playGameAction, FlaggerMetadata flaggerMetadata)
        {
            var plays = flaggerMetadata.Plays;
            if (plays == null)
            {
                return false;
            }

            // The search runs from the end of Plays; any play of type Try whose id equals the
            // action's PlayId gives true.
            return Array.FindLastIndex(plays,
                play => play.PlayType == PlayType.Try && play.Id == playGameAction.PlayId) != -1;
        }
    }
}
