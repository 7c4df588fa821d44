/*
 * Validates commands that set the body part a goal was scored with, adding a phase check to the
 * goal-update base.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validation for <see cref="AssignGoalScoringBodyPartCommand"/>.
    /// </summary>
    internal class AssignGoalScoringBodyPartCommandValidation : UpdateGoalCommandValidation<AssignGoalScoringBodyPartCommand>
    {
        public AssignGoalScoringBodyPartCommandValidation()
        {
            // The body part is rejected unless the fixture's current phase is in progress.
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
