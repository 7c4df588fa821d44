/*
 * Validates commands that set the pitch location of an existing goal, adding a phase check to the
 * goal-update base.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validator for <see cref="AssignGoalPitchLocationCommand"/>.
    /// </summary>
    internal class AssignGoalPitchLocationCommandValidation : UpdateGoalCommandValidation<AssignGoalPitchLocationCommand>
    {
        public AssignGoalPitchLocationCommandValidation()
        {
            // The location is rejected unless the fixture's current phase is in progress.
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
