/*
 * Adds Altavan team-save rules on top of the save checks in AssignSaveOnShotCommandValidation. The
 * base constructor runs first, so its phase and blocked-shot checks are registered before
 * ValidateShotSave.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    public class AltavanAssignSaveOnShotCommandValidation : AssignSaveOnShotCommandValidation
    {
        public AltavanAssignSaveOnShotCommandValidation()
        {
            AddValidation(ValidateShotSave);
        }

        private void ValidateShotSave(AssignSaveOnShotCommand command, Fixture fixture)
        {
            // A team save requires the save flag. For example, IsTeamSave true with WasSaved false
            // throws.
            if (command.IsTeamSave && !command.WasSaved)
                throw ErrorCodes.Shots.AltavanAssigningTeamSaveWithoutSaveFlag.Exception(Resources.AltavanAssignSaveOnShotCommandValidation_ValidateShotSave_Cannot_have_team_save_without_save_flag_);

            // The command carries no outcome, so the stored shot is looked up by GameActionId to
            // get it.
            var shot = fixture.ActionLog.GetGameAction<Domain.Actions.Shots.Shot>(command.GameActionId);

            ShotValidations.ValidateOffTargetHasNoSave(shot.ShotOutcome, command.WasSaved, command.IsTeamSave);
        }
    }
}
