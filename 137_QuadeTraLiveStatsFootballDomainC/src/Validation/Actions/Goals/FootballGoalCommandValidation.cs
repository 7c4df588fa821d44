/*
 * Validates football goal commands that carry a full goal action, running the base goal checks and
 * then three football rules on the same action.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Goal Command Validation implement Football.
    /// </summary>
    internal class FootballGoalCommandValidation<TCommand> : GoalCommandValidationBase<TCommand> where TCommand : Command, IActionCommand<GoalAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            // The goal action is read once and shared by the three football checks below.
            var goalAction = command.GameAction;

            // The base checks come first, so any exception they throw skips the football rules.
            base.Validate(command, fixture);
            ContainsNoSecondAssist(goalAction);
            // Compares team ids taken from the submitted action, not from the action log.
            GoalValidations.ScorerAndAssistAreFromSameTeam(goalAction.ScorerTeamId, goalAction.AssistsTeamId);
            GoalValidations.AssertOwnGoalMustContainScorerPlayer(goalAction);
        }

        private static void ContainsNoSecondAssist(GoalAction goal)
        {
            // Any second assist player id, even one for a valid player, is rejected.
            if (goal.SecondAssistPlayerId.HasValue)
            {
                throw ErrorCodes.Goals.InvalidSecondAssist.Exception(Resources.FootballSecondAssistValidation_Validate_Second_assist_cannot_be_specified);
            }
        }
    }
}
