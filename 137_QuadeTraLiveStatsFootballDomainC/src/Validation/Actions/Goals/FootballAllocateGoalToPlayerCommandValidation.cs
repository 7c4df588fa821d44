/*
 * Extends the base scorer-allocation checks with one football rule: when the scorer's team matches
 * the team stored on the goal, a scorer player must be given.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validator for <see cref="AllocateGoalToPlayerCommand"/>.
    /// </summary>
    /// <remarks>
    /// In addition to the base validations it ensures that a scorer is specified for own goals.
    /// </remarks>
    public class FootballAllocateGoalToPlayerCommandValidation : AllocateGoalToPlayerCommandValidationBase
    {
        public FootballAllocateGoalToPlayerCommandValidation()
        {
            // Registered after the base validations added by the parent constructor.
            AddValidation(ValidateOwnGoalContainsScorer);
        }

        private static void ValidateOwnGoalContainsScorer(AllocateGoalToPlayerCommand command, Fixture fixture)
        {
            var ownGoal = fixture.ActionLog.GetGameAction<Goal>(command.GameActionId);
            // Example: a goal stored for team 2 with ScorerTeamId 2 and no player throws, while
            // ScorerTeamId 1 with no player passes this check.
            if (command.ScorerTeamId == ownGoal.Team.Id)
            {
                if (!command.ScorerPlayerId.HasValue)
                {
                    throw ErrorCodes.Goals.ScorerMustBeSpecified.Exception(Properties.Resources.FootballAllocateGoalToPlayerCommandValidation_ValidateOwnGoalContainsScorer_Scorer_must_be_specified_for_own_goals_);
                }
            }
        }
    }
}
