/*
 * Save assignments need the current phase to be in progress. The new save flag must also fit the
 * outcome already recorded on the shot. Subclasses add their own rules after these two.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    public class AssignSaveOnShotCommandValidation : FootballCommandValidation<AssignSaveOnShotCommand>
    {
        public AssignSaveOnShotCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidateShotSave);
        }

        private static void ValidateShotSave(AssignSaveOnShotCommand command, Fixture fixture)
        {
            // The outcome is read from the logged shot, not the command, so the flag is compared
            // with what was already recorded.
            var shot = fixture.ActionLog.GetGameAction<Domain.Actions.Shots.Shot>(command.GameActionId);

            // A plain bool is passed, so the early null return in ValidateShotSave is never taken
            // from here.
            ShotValidations.ValidateShotSave(command.WasSaved, shot.ShotOutcome);
        }
    }
}
