/*
 * Extends the shared shot checks with Altavan team-save rules. The base checks run first, then the
 * team-save flag is checked, then off-target shots are checked for any save.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    internal class AltavanShotCommandValidation<TCommand> : ShotCommandValidationBase<TCommand> where TCommand : Command, IActionCommand<ShotAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            base.Validate(command, fixture);

            // WasSaved is nullable here, so a null flag counts as not saved. IsTeamSave true with
            // WasSaved null or false throws.
            if (command.GameAction.WasSaved != true && command.GameAction.IsTeamSave)
                throw ErrorCodes.Shots.AltavanAssigningTeamSaveWithoutSaveFlag.Exception(Resources.AltavanAssignSaveOnShotCommandValidation_ValidateShotSave_Cannot_have_team_save_without_save_flag_);

            var gameAction = command.GameAction;

            // An off-target shot that got past the previous check with IsTeamSave true has
            // WasSaved true, so it still throws here.
            ShotValidations.ValidateOffTargetHasNoSave(gameAction.Outcome, gameAction.WasSaved, gameAction.IsTeamSave);
        }
    }
}
