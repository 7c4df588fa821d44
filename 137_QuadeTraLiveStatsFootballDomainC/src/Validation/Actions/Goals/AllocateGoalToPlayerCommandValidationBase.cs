using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validator for <see cref="AllocateGoalToPlayerCommand"/>.
    /// Validates that the current phase is in progress, the scorer's team is specified
    /// and, if a scorer is given, that the scorer is active.
    /// </summary>
    public class AllocateGoalToPlayerCommandValidationBase : UpdateGoalCommandValidation<AllocateGoalToPlayerCommand>
    {
        /// <summary>
        /// The team must be specified even when no scorer player is given.
        /// </summary>
        public AllocateGoalToPlayerCommandValidationBase()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidateScorerTeam);
            AddValidation(ValidateScorerIsActive);
        }

        private static void ValidateScorerTeam(AllocateGoalToPlayerCommand command, Fixture fixture)
        {
            TeamValidations.TeamMustBeSpecified(command.ScorerTeamId, Resources.Fixture_AddGoal_Team_for_goal_must_be_either_one_or_two);
        }

        private static void ValidateScorerIsActive(AllocateGoalToPlayerCommand command, Fixture fixture)
        {
            // A null scorer player skips the active check, so a goal can be allocated to a team
            // alone.
            if (command.ScorerPlayerId.HasValue)
            {
                TeamValidations.PlayerIsActive(fixture, command.ScorerTeamId, (int)command.ScorerPlayerId);
            }
        }
    }
}
