using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// CommandValidator for <see cref="AddGoalCommand"/>.
    /// It checks for below conditions:-
    /// 1. Current Phase is InProgress.
    /// 2. Team for the goal is specified.
    /// 3. The goal is not related both to a VAR and to a causing action.
    /// 4. The causing action, if any, belongs to the opponent of the scoring team.
    /// </summary>
    /// <remarks>
    /// The command is rejected when either of the below validations fails.
    /// </remarks>
    internal class AddGoalCommandValidation : FootballCommandValidation<AddGoalCommand>
    {
        /// <summary>
        /// The checks run in order, so a missing team is reported before the VAR and cause checks.
        /// </summary>
        public AddGoalCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidateTeam);
            AddValidation(ValidateVarAndCausedBy);
            // The causing action must belong to the team opposite the one credited with the goal.
            AddValidation(new CausedActionTeamValidation<AddGoalCommand>(c => c.CausedByActionId, c => c.GoalForTeam.Opponent()));
        }

        private static void ValidateVarAndCausedBy(AddGoalCommand command, Fixture fixture)
        {
            // A goal may be linked to a VAR review or to a causing action, but not both.
            VarCommandValidations.ValidateHasSingleRelationship(command.StartedBecauseOfVarId, command.CausedByActionId);
        }

        private static void ValidateTeam(AddGoalCommand command, Fixture fixture)
        {
            TeamValidations.TeamMustBeSpecified(command.GoalForTeam, Resources.Fixture_AddGoal_Team_for_goal_must_be_either_one_or_two);
        }
    }
}
