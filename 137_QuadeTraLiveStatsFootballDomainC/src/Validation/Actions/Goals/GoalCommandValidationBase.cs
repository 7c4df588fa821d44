/*
 * Holds the goal rules shared by insert and edit commands and serves as the base for the Altavan
 * goal check. Validate requires a scorer team and checks an optional scorer and first assist for
 * activity. It keeps scorer and first assist apart, and it rejects assists on own goals and
 * overlong descriptions. For an EditGoalCommand it also compares the request with the stored goal,
 * so details already recorded cannot be cleared.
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
    internal class GoalCommandValidationBase<TCommand> : ActionCommandValidation<TCommand> where TCommand : Command, IActionCommand<GoalAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            GoalAction goal = command.GameAction;
            if (!goal.ScorerTeamId.HasValue)
            {
                throw ErrorCodes.Goals.Fixture_EditGoal_Scorer_and_scorer_team_must_be_specified.Exception(Resources.Fixture_EditGoal_Scorer_and_scorer_team_must_be_specified, ExceptionType.BadRequest);
            }

            // The scorer player is optional; only when one is given must that player be active in
            // the scorer team.
            if (goal.ScorerPlayerId.HasValue)
            {
                TeamValidations.PlayerIsActive(fixture, goal.ScorerTeamId.Value, goal.ScorerPlayerId.Value);
            }

            if (command.GameAction.AssistsTeamId.HasValue)
            {
                GoalValidations.ValidateAssistPlayer(fixture, command.GameAction.AssistsTeamId.Value, command.GameAction.AssistPlayerId);
            }

            GoalValidations.ScorerAndAssistAreNotSame(goal.ScorerTeamId, goal.ScorerPlayerId, goal.AssistsTeamId.GetValueOrDefault(), goal.AssistPlayerId);

            // Only edit commands refer to a goal already in the action log, looked up by
            // GameActionId, so insert commands skip this comparison.
            if (command is EditGoalCommand editGoalCommand)
            {
                GoalDataNotUnsetValidation(editGoalCommand, fixture);
            }

            GoalValidations.ValidateOwnGoalAndAssist(goal.IsOwnGoal, command.GameAction.AssistPlayerId);

            DescriptionValidations.ValidateLength(goal.Description);
        }

        private static void GoalDataNotUnsetValidation(EditGoalCommand command, Fixture fixture)
        {
            var goalAction = fixture.ActionLog.GetGameAction<Domain.Actions.Goals.Goal>(command.GameActionId);

            // Setting or changing the net section is allowed; only going from a stored value to
            // null fails, for example a stored section edited to null.
            if (goalAction.GoalNetSection != null && command.GameAction.GoalNetSection == null)
            {
                throw ErrorCodes.Goals.Fixture_EditGoal_Cannot_unset_goal_net_section_after_it_was_previously_set_.Exception(Resources.Fixture_EditGoal_Cannot_unset_goal_net_section_after_it_was_previously_set_, ExceptionType.BadRequest);
            }

            if (goalAction.GoalScoringBodyPart != null && command.GameAction.ScoringBodyPart == null)
            {
                throw ErrorCodes.Goals.Fixture_EditGoal_Cannot_unset_goal_scoring_body_part_after_it_was_previously_set.Exception(Resources.Fixture_EditGoal_Cannot_unset_goal_scoring_body_part_after_it_was_previously_set, ExceptionType.BadRequest);
            }
        }
    }
}
