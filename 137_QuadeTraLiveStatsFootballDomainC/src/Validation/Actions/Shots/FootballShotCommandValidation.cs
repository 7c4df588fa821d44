/*
 * Runs the shared shot checks, then rejects any shot marked as a team save.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    internal class FootballShotCommandValidation<TCommand> : ShotCommandValidationBase<TCommand> where TCommand : Command, IActionCommand<ShotAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            // The base checks run first, so player, zone, save and location errors are raised
            // before the team-save error.
            base.Validate(command, fixture);

            if (command.GameAction.IsTeamSave)
                throw ErrorCodes.Shots.FootballIsTeamSaveIsNotSupported.Exception(Resources.FootballShotCommandValidation_Validate_Shot_team_save_is_not_supported_);
        }
    }
}
