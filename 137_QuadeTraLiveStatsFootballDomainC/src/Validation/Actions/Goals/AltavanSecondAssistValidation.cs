/*
 * Checks a second-assist command against the goal already stored in the fixture's action log,
 * found by GameActionId. The goal must already have a first assist. When a player is given, the
 * command's team must equal the Id of the goal team's Opponent, and the player must differ from
 * the first assist's player.
 */
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    internal class AltavanSecondAssistValidation : ICommandValidation<AddSecondAssistCommand>
    {
        public void Validate(AddSecondAssistCommand command, Fixture fixture)
        {
            var goal = fixture.ActionLog.GetGameAction<Goal>(command.GameActionId);

            if (goal.AssistedBy == null)
            {
                throw ErrorCodes
                    .Goals.AltavanSecondAssistValidation_Validate_Cannot_have_second_assist_without_first_one
                    .Exception(Resources.AltavanSecondAssistValidation_Validate_Cannot_have_second_assist_without_first_one, ExceptionType.BadRequest);
            }

            // A null PlayerId skips both player checks, so only the first-assist requirement
            // applies.
            if (command.PlayerId != null)
            {
                // check that player belongs to opponent team
                if (command.TeamId != goal.Team.Opponent.Id)
                {
                    throw ErrorCodes
                        .Goals.AltavanSecondAssistValidation_Validate_Assist_player_must_belong_to_the_same_team_that_scored_the_goal
                        .Exception(Resources.AltavanSecondAssistValidation_Validate_Assist_player_must_belong_to_the_same_team_that_scored_the_goal, ExceptionType.BadRequest);
                }

                // Only player ids are compared: with first assist player 9, a second assist for
                // player 9 is rejected.
                if (command.PlayerId == goal.AssistedBy.PlayerId)
                {
                    throw ErrorCodes.Goals.GoalValidations_AssistsAreNotSame_One_player_cannot_participate_in_two_assists_for_same_goal
                        .Exception(Resources.AltavanSecondAssistValidation_Validate_Second_assist_must_be_different_from_first_one, ExceptionType.BadRequest);
                }
            }
        }
    }
}
