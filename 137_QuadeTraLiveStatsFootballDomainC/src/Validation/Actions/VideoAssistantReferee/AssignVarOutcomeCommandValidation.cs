/*
 * Lets an outcome be assigned only to an existing VAR. After the shared game-not-over check, it
 * fetches the command's action from the log as VarAction and throws VarIsNotAssigned when that
 * yields null.
 */
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal class AssignVarOutcomeCommandValidation : FootballCommandValidation<AssignVarOutcomeCommand>
{
    public AssignVarOutcomeCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
        AddValidation(ValidateVarAction);
    }

    private static void ValidateVarAction(AssignVarOutcomeCommand command, Fixture fixture)
    {
        var varAction = fixture.ActionLog.GetGameAction<VarAction>(command.GameActionId);
        // Only a null result fails; any VarAction passes, whatever its current outcome.
        if (varAction == null)
        {
            throw ErrorCodes.VideoAssistantReferee.VarIsNotAssigned
                .Exception(Resources.Fixture_AssignVarOutcome_Var_needs_to_be_assigned_before_assigning_its_outcome, ExceptionType.Validation);
        }
    }
}
