/*
 * Lets a reason be assigned only to an existing VAR. After the shared game-not-over check, it
 * fetches the command's action as VarAction and throws VarIsNotAssigned when the lookup yields
 * null.
 */
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal class AssignVarReasonCommandValidation : FootballCommandValidation<AssignVarReasonCommand>
{
    public AssignVarReasonCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
        AddValidation(ValidateVarAction);
    }

    private static void ValidateVarAction(AssignVarReasonCommand command, Fixture fixture)
    {
        var varAction = fixture.ActionLog.GetGameAction<VarAction>(command.GameActionId);
        // Reports the same error code and the same outcome-worded message as the outcome
        // validation.
        if (varAction == null)
        {
            throw ErrorCodes.VideoAssistantReferee.VarIsNotAssigned
                .Exception(Resources.Fixture_AssignVarOutcome_Var_needs_to_be_assigned_before_assigning_its_outcome, ExceptionType.Validation);
        }
    }
}
