using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validator for <see cref="AddAssistCommandBase"/> where current goal action is to 
    /// be validated for the specified values for following in <see cref="AddAssistCommandBase"/>
    /// a) Check the specified Player and Team.
    /// b) Check the Scorer and the state of the Game.
    /// and returns whether the command should be handled or not.
    /// The command is rejected when either of validations fails
    /// </summary>
    internal class AddAssistCommandValidation : UpdateGoalCommandValidation<AddAssistCommandBase>
    {
        /// <summary>
        /// UpdateGoalCommandValidation runs its base checks first, then the phase check and the
        /// assist checks.
        /// </summary>
        public AddAssistCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidateAssistPlayer);
        }

        /// <summary>
        /// The assist player is checked first, then the assist's team against the scorer's team,
        /// then that an own goal has no assist player.
        /// </summary>
        private static void ValidateAssistPlayer(AddAssistCommandBase command, Fixture fixture)
        {
            GoalValidations.ValidateAssistPlayer(fixture, command.TeamId, command.PlayerId);
            var goal = fixture.ActionLog.GetGameAction<Goal>(command.GameActionId);
            // A goal with no scorer yet passes a null team id here.
            GoalValidations.ScorerAndAssistAreFromSameTeam(goal.Scorer?.Team.Id, command.TeamId);
            GoalValidations.ValidateOwnGoalAndAssist(goal.IsOwnGoal, command.PlayerId);
        }
    }
}
