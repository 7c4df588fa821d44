/*
 * Validates inserting a VAR in three steps. It runs the generic neighbour time check and requires
 * an outcome and a reason. When a reviewed action is named, that action must be in the same period
 * as the action at the insert position.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal class InsertVarCommandValidation : FootballCommandValidation<InsertVarCommand>
{
    public InsertVarCommandValidation()
    {
        AddValidation(new InsertActionTimeValidation<Var>());
        AddValidation(ValidateVar);
    }

    private static void ValidateVar(InsertVarCommand command, Fixture fixture)
    {
        VarCommandValidations.ValidateOutcome(command.GameAction);
        VarCommandValidations.ValidateReasonPresent(command.GameAction);

        if (command.GameAction.ActionUnderReviewId.HasValue)
        {
            var actionUnderReview = fixture.ActionLog.GetGameAction(command.GameAction.ActionUnderReviewId.Value);
            // The period is taken from the action the insert is positioned relative to, not from
            // the command's own game time.
            var varTarget = fixture.ActionLog.GetGameAction(command.GameActionRelativePosition.GameActionId);

            // Compares the Period values themselves, whereas VarCommandValidations compares
            // Period.Id.
            if (actionUnderReview.GameTime.Period != varTarget.GameTime.Period)
            {
                throw ErrorCodes.VideoAssistantReferee.VarMustBeInSamePeriodAsActionUnderReview
                    .Exception(Resources.AssignVarCommandValidation_ValidateAssistedAction_Var_must_be_assigned_with_game_action_in_the_same_period_, ExceptionType.Validation);
            }
        }
    }
}
