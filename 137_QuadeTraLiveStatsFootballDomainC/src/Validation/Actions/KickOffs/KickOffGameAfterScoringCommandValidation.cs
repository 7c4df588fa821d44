/*
 * Validates kicking off after a goal or penalty: the phase must be in progress, and the scoring
 * action must not already be flagged as a cause.
 */
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs
{
    /// <summary>
    /// Validation for <see cref="KickOffGameAfterScoringCommand"/>.
    /// </summary>
    internal class KickOffGameAfterScoringCommandValidation : FootballCommandValidation<KickOffGameAfterScoringCommand>
    {
        public KickOffGameAfterScoringCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidateIsKickedOff);
        }

        private static void ValidateIsKickedOff(KickOffGameAfterScoringCommand command, Fixture fixture)
        {
            // The scoring action is loaded by id from the action log.
            var scoringAction = fixture.ActionLog.GetGameAction(command.ScoringActionId);

            if (scoringAction is Goal goal)
            {
                // A goal passes only when it is not yet flagged as a cause, so a second kick-off
                // after the same goal is rejected.
                if (!goal.IsCause)
                {
                    return;
                }

                throw ErrorCodes.Goals.AlreadyKickedOff.Exception(Resources.Fixture_KickOffGameAfterGoal_Game_is_already_kicked_off_after_this_goal);
            }

            // Scoring actions that are neither a goal nor a penalty pass without further checks.
            if (scoringAction is Penalty penalty)
            {
                var result = penalty.Result;

                // The result check comes before the cause check, so a penalty with no result gets
                // the missed-penalty error even if it is already flagged as a cause.
                if (result == null || result.Outcome == PenaltyOutcome.ShotOn)
                {
                    throw ErrorCodes.Penalty.CannotKickOffAfterPenaltyMissed.Exception(Resources.Fixture_KickOffAfterPenaltyGoal_Cannot_kick_off_game_after_missed_penalty);
                }

                // Reached only when the penalty has a result whose outcome is not ShotOn.
                if (penalty.IsCause)
                {
                    throw ErrorCodes.Penalty.AlreadyKickedOff.Exception(Resources.Fixture_KickOffAfterPenaltyGoal_Game_is_already_kicked_off_after_this_penalty);
                }
            }
        }
    }
}
