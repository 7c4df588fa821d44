/*
 * Validates adding a second assist to an existing goal. The base constructor registers the VAR
 * check first. This constructor then adds the in-progress phase check, the assist player check,
 * and the check against the stored goal's first assist.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    public class AltavanAddSecondAssistCommandValidation : UpdateGoalCommandValidation<AddSecondAssistCommand>
    {
        public AltavanAddSecondAssistCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidateAssistPlayer);
            AddValidation(new AltavanSecondAssistValidation());
        }

        private static void ValidateAssistPlayer(AddAssistCommandBase command, Fixture fixture)
        {
            GoalValidations.ValidateAssistPlayer(fixture, command.TeamId, command.PlayerId);
        }
    }
}
