/*
 * Assigning an outcome zone requires that the current phase is in progress. The zone must also fit
 * the outcome already stored on the shot.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    internal class AssignShotOutcomeLocationCommandValidation : FootballCommandValidation<AssignShotOutcomeLocationCommand>
    {
        public AssignShotOutcomeLocationCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidateOutcomeZone);
        }

        private static void ValidateOutcomeZone(AssignShotOutcomeLocationCommand command, Fixture fixture)
        {
            var shot = fixture.ActionLog.GetGameAction<Domain.Actions.Shots.Shot>(command.GameActionId);

            // If the stored shot has no outcome yet, any given zone throws.
            ShotValidations.ValidateOutcomeZone(command.Zone, shot.ShotOutcome);
        }
    }
}
