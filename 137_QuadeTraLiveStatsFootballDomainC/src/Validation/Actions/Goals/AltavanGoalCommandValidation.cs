/*
 * Extends the base goal checks with second-assist rules. Validate runs the base rules first, then
 * checks the second assist player. It then requires that the two assists differ, that the second
 * assist is not the scorer, that a second assist has a first one, and that the assist team matches
 * the scorer team. The first rule that fails throws and skips the rest.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    internal class AltavanGoalCommandValidation<TCommand> : GoalCommandValidationBase<TCommand>
        where TCommand : Command, IActionCommand<GoalAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            GoalAction goal = command.GameAction;

            base.Validate(command, fixture);
            if (command.GameAction.AssistsTeamId.HasValue)
            {
                // A missing second assist is allowed: without this guard ValidateAssistPlayer
                // would throw, because the team is set but the player is null.
                if (command.GameAction.SecondAssistPlayerId != null)
                {
                    GoalValidations.ValidateAssistPlayer(fixture, command.GameAction.AssistsTeamId.Value, command.GameAction.SecondAssistPlayerId);
                }
            }

            GoalValidations.AssistsAreNotSame(goal.AssistsTeamId, goal.AssistPlayerId, goal.SecondAssistPlayerId);
            // GetValueOrDefault turns a missing assist team into a non-null TeamId, so only the
            // team and player equality decide the result. base.Validate has already compared the
            // scorer with the first assist.
            GoalValidations.ScorerAndAssistAreNotSame(goal.ScorerTeamId, goal.ScorerPlayerId, goal.AssistsTeamId.GetValueOrDefault(), goal.SecondAssistPlayerId);
            SecondAssistCannotExistWithoutFirstOne(goal);
            GoalValidations.ScorerAndAssistAreFromSameTeam(goal.ScorerTeamId, goal.AssistsTeamId);
        }

        private static void SecondAssistCannotExistWithoutFirstOne(GoalAction goal)
        {
            if (goal.AssistsTeamId.HasValue && goal.AssistPlayerId == null && goal.SecondAssistPlayerId != null)
            {
                throw ErrorCodes
                    .Goals.AltavanSecondAssistValidation_Validate_Cannot_have_second_assist_without_first_one
                    .Exception(Resources.AltavanSecondAssistValidation_Validate_Cannot_have_second_assist_without_first_one, ExceptionType.BadRequest);
            }
        }
    }
}
