/*
 * Adds to the base save checks a rule that rejects team saves. The base constructor registers the
 * phase and blocked-shot checks first.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    public class FootballAssignSaveOnShotCommandValidation : AssignSaveOnShotCommandValidation
    {
        public FootballAssignSaveOnShotCommandValidation()
        {
            AddValidation(ValidateShotSave);
        }
        private void ValidateShotSave(AssignSaveOnShotCommand command, Fixture fixture)
        {
            // Any team save throws, whatever WasSaved holds.
            if (command.IsTeamSave)
                throw ErrorCodes.Shots.FootballIsTeamSaveIsNotSupported.Exception(Resources.FootballAssignSaveOnShotCommandValidation_ValidateShotSave_Team_save_is_not_supported_);
        }
    }
}
