/*
 * Validates linking a VAR action to the action it reviews. After the shared game-not-over check,
 * it looks up the reviewed action as IReviewable. It rejects that action if it already carries a
 * different VAR, then requires both actions to lie in the same period.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal class AssignVarCommandValidation : FootballCommandValidation<AssignVarCommand>
{
    public AssignVarCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
        AddValidation(ValidateAssistedAction);
    }

    private static void ValidateAssistedAction(AssignVarCommand command, Fixture fixture)
    {
        var action = fixture.ActionLog.GetGameActionAs<IReviewable>(command.ActionUnderReviewId);

        // A VAR whose Id matches the command's action is allowed, so assigning the same VAR again
        // does not fail here.
        if (action.Var != null && action.Var.Id != command.GameActionId)
        {
            throw ErrorCodes.VideoAssistantReferee.VarIsAlreadyAssignedToAction
                .Exception(Resources.Fixture_AssignVar_Video_assistant_referee_is_already_assigned, ExceptionType.Validation);
        }

        // The IReviewable is cast back to GameAction so its GameTime can be used for the period
        // comparison.
        VarCommandValidations.ValidateLinkedActionPeriodsAreSame(fixture.ActionLog.GetGameAction(command.GameActionId), (GameAction)action);
    }
}
