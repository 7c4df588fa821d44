/*
 * Provides static goal rules that the goal validators call with values taken from a GoalAction or
 * a command. Each method returns normally when its values pass, and its own failures throw errors
 * built from ErrorCodes with ExceptionType.BadRequest, so callers chain them as plain statements.
 * ValidateAssistPlayer also consults the fixture to require an active player; the other methods
 * look only at their arguments.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    public static class GoalValidations
    {
        public static void ScorerAndAssistAreNotSame(
            TeamId? scorerTeamId,
            int? scorerId, 
            TeamId? assistTeamId,
            int? assistId)
        {
            // Both assist values must be present, and then nullable equality is used, so a null
            // scorer id never matches a given assist id. Example: scorer team A player 10 with
            // assist team A player 10 throws, while assist team B player 10 passes.
            if (assistTeamId.HasValue && assistId.HasValue && assistTeamId == scorerTeamId && assistId == scorerId)
            {
                throw ErrorCodes.Goals
                    .Fixture_EditGoal_Player_assisted_on_goal_should_be_different_player_from_goal_scorer_
                    .Exception(Resources.Fixture_EditGoal_Player_assisted_on_goal_should_be_different_player_from_goal_scorer_, ExceptionType.BadRequest);
            }
        }

        public static void ScorerAndAssistAreFromSameTeam(TeamId? scorerTeamId, TeamId? assistTeamId)
        {
            if (scorerTeamId == null || assistTeamId == null)
            {
                return;
            }

            // Both teams are known here; TeamId.None as the assist team counts as no assist and
            // passes.
            if (assistTeamId != TeamId.None && assistTeamId != scorerTeamId)
            {
                throw ErrorCodes.Goals
                    .AltavanSecondAssistValidation_Validate_Assist_player_must_belong_to_the_same_team_that_scored_the_goal
                    .Exception(Resources.AltavanSecondAssistValidation_Validate_Assist_player_must_belong_to_the_same_team_that_scored_the_goal, ExceptionType.BadRequest);
            }
        }

        public static void AssertOwnGoalMustContainScorerPlayer(GoalAction goal)
        {
            if (goal.IsOwnGoal && goal.ScorerPlayerId == null)
            {
                throw ErrorCodes.Goals
                    .FootballGoalCommandValidation_Validate_Own_goal_must_contain_a_scoring_player_
                    .Exception(Resources.FootballGoalCommandValidation_Validate_Own_goal_must_contain_a_scoring_player_, ExceptionType.BadRequest);
            }
        }

        public static void AssistsAreNotSame(TeamId? assistTeamId, int? assistOneId, int? assistTwoId)
        {
            // Equal ids throw only when the team and the first assist are set; with first assist 4
            // and second assist null the ids differ and the check passes.
            if ((assistTeamId != null) && (assistOneId != null) && (assistOneId == assistTwoId))
            {
                throw ErrorCodes.Goals
                    .GoalValidations_AssistsAreNotSame_One_player_cannot_participate_in_two_assists_for_same_goal
                    .Exception(Resources.GoalValidations_AssistsAreNotSame_One_player_cannot_participate_in_two_assists_for_same_goal, ExceptionType.BadRequest);
            }
        }

        public static void ValidateAssistPlayer(Fixture fixture, TeamId teamId, int? playerId)
        {
            // assists are optional, but if they are provided both teamId and PlayerId should be provided
            if (teamId != TeamId.None && playerId == null)
            {
                throw ErrorCodes.Goals
                    .Fixture_AddAssist_Player_must_be_specified_when_adding_an_assist_to_goal_
                    .Exception(Resources.Fixture_AddAssist_Player_must_be_specified_when_adding_an_assist_to_goal_, ExceptionType.BadRequest);
            }

            // The three checks cover these cases: a set team with a null player throws, a set team
            // with player 12 requires player 12 to be active in that team, and TeamId.None with a
            // player throws. TeamId.None with a null player passes untouched.
            if (teamId != TeamId.None && playerId.HasValue)
            {
                TeamValidations.PlayerIsActive(fixture, teamId, playerId.Value);
            }

            if (teamId == TeamId.None && playerId != null)
            {
                throw ErrorCodes.Goals
                    .Fixture_AddAssist_Team_for_assist_player_must_be_specified
                    .Exception(Resources.Fixture_AddAssist_Team_for_assist_player_must_be_specified, ExceptionType.BadRequest);
            }
        }

        internal static void ValidateOwnGoalAndAssist(bool isOwnGoal, int? assist)
        {
            // Only the presence of the assist player id matters; its team is not considered.
            if (isOwnGoal && assist.HasValue)
            {
                throw ErrorCodes
                    .Goals.AddAssistCommandValidation_ValidateAssistPlayer_Own_goal_cannot_have_any_assists_
                    .Exception(Resources.AddAssistCommandValidation_ValidateAssistPlayer_Own_goal_cannot_have_any_assists_, ExceptionType.BadRequest);
            }
        }
    }
}
