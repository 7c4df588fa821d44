/*
 * Checks a rules update in UpdateGameInformationCommand, first for ranges and then for whether the
 * change still fits the fixture's phase. The half length, and the extra-time half length when
 * extra time is allowed, must be above 0 and at most 999 minutes. When the fixture has no rules or
 * no current period yet, only the range checks apply. Otherwise the number of halves, the
 * extra-time flag and the shootout flag may not change once play has reached a phase that depends
 * on them.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation
{
    internal sealed class GameRulesValidation : GameSetupDataValidationBase<UpdateGameInformationCommand>
    {
        protected override void ValidateGameSetupCommand(UpdateGameInformationCommand command, Fixture fixture)
        {
            if (command.Rules == null)
            {
                return;
            }

            var rules = fixture.Rules;
            var currentPhase = fixture.CurrentPeriod;

            var newRules = CommandTranslator.Translate(command.Rules);
            var newHalfLength = newRules.HalfLength.TotalMinutes;

            // TotalMinutes is fractional, so 999.5 minutes fails and 0.5 passes.
            if (newHalfLength > 999 || newHalfLength <= 0)
            {
                throw ErrorCodes.Rules.InvalidHalfLength.Exception(Resources.GameRulesValidation_ValidateGameSetupCommand_Half_length_cannot_exceed_999);
            }

            if (newRules.CanGameGoToExtraTime)
            {
                if (newRules.ExtraTimeHalfLength.TotalMinutes > 999 || newRules.ExtraTimeHalfLength.TotalMinutes <= 0)
                {
                    throw ErrorCodes.Rules.InvalidHalfLength.Exception(Resources.GameRulesValidation_ValidateGameSetupCommand_Extra_time_length_cannot_be_more_than_999_);
                }
            }

            if (rules == null || currentPhase == null)
            {
                return;
            }

            if (newRules.NumberOfHalves != rules.NumberOfHalves)
            {
                // Example: during the second half, cutting to one half fails because 2 > 1, while
                // raising to three halves passes.
                if (currentPhase.Id.Type.In(PhaseType.Shootout, PhaseType.ExtraTime) || currentPhase.Id.Number > newRules.NumberOfHalves)
                {
                    throw ErrorCodes.Rules.CannotChangeRules.Exception(Resources.GameState_ValidateCanUpdateGameRules_Cannot_change_number_of_game_halves_when_regular_time_has_already_passed);
                }
            }

            if (rules.CanGameGoToExtraTime != newRules.CanGameGoToExtraTime && currentPhase.Id.Type.In(PhaseType.Shootout, PhaseType.ExtraTime))
            {
                throw ErrorCodes.Rules.CannotChangeRules.Exception(Resources.GameState_ValidateCanUpdateGameRules_Cannot_alter_extra_time_in_current_game_state);
            }

            // Shootout flag changes are blocked only during the shootout itself; in extra time
            // they pass.
            if (rules.CanUsePenaltyShootOuts != newRules.CanUsePenaltyShootOuts && currentPhase.Id.Type == PhaseType.Shootout)
            {
                throw ErrorCodes.Rules.CannotChangeRules.Exception(Resources.GameState_ValidateCanUpdateGameRules_Cannot_cancel_penalty_shootouts_when_they_have_already_started);
            }
        }
    }
}
