/*
 * Holds static checks shared by the VAR command validations. Each one throws a validation
 * exception with its own error code and otherwise simply returns. The period check compares
 * Period.Id. The outcome, reason and link checks take the command-side Var type aliased above. The
 * relationship check works on bare nullable ids.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using Var = QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee.Var;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal static class VarCommandValidations
{
    /// <summary>
    /// Both actions need a GameTime with a Period. The comparison is symmetric, so argument order
    /// only affects which action is named as the VAR.
    /// </summary>
    public static void ValidateLinkedActionPeriodsAreSame(GameAction varAction, GameAction actionUnderReview)
    {
        var actionUnderReviewPeriodId = actionUnderReview.GameTime.Period.Id;
        if (varAction.GameTime.Period.Id != actionUnderReviewPeriodId)
        {
            throw ErrorCodes.VideoAssistantReferee.VarMustBeInSamePeriodAsActionUnderReview
                .Exception(Resources.AssignVarCommandValidation_ValidateAssistedAction_Var_must_be_assigned_with_game_action_in_the_same_period_, ExceptionType.Validation);
        }
    }

    public static void ValidateOutcome(Var var)
    {
        // A null var passes, because the property pattern matches only a non-null Var whose
        // Outcome is null.
        if (var is { Outcome: null })
        {
            throw ErrorCodes.VideoAssistantReferee.CanNotCreatedWithOutcomeUnspecified
                .Exception(Resources.Fixture_InsertGoal_Cannot_add_an_action_with_VAR__but_without_VAR_outcome_, ExceptionType.Validation);
        }

        // Reached only with a null var or a set outcome, so the link rule applies only to decided
        // VARs.
        ValidateOutcomeAndLink(var);
    }

    public static void ValidateOutcomeAndLink(Var var)
    {
        // The is-pattern binds before &&, so this reads (outcome is Stands or Overturned) and no
        // reviewed action. With var null the pattern fails, and var.ActionUnderReviewId is never
        // evaluated.
        if (var?.Outcome is VarOutcome.ActionStands or VarOutcome.ActionOverturned && var.ActionUnderReviewId == null)
        {
            throw ErrorCodes.VideoAssistantReferee.ActionNotExist
                .Exception(Resources.EditVarCommandValidation_ValidateVar_VAR_with_outcome_Stands_or_Overturned_must_have_an_action_assigned_to_it_, ExceptionType.Validation);
        }
    }

    public static void ValidateReasonPresent(Var var)
    {
        // As in ValidateOutcome, a null var passes; only a present Var with a null Reason fails.
        if (var is { Reason: null })
        {
            throw ErrorCodes.VideoAssistantReferee.CanNotBeCreatedWithoutReason
                .Exception(Resources.VarCommandValidations_ValidateReasonPresent_Cannot_add_VAR_without_a_reason_specified_, ExceptionType.Validation);
        }
    }

    public static void ValidateHasSingleRelationship(int? varId, int? causedByActionId)
    {
        // Either id alone, or neither, passes; only both set fails. For example, (3, null) passes
        // and (3, 7) throws.
        if (varId != null && causedByActionId != null)
        {
            throw ErrorCodes.VideoAssistantReferee.CanNotHaveBothActionAndVarRelationship
                .Exception(Resources.VarCommandValidations_ValidateHasSingleRelationship_New_action_started_from_VAR_can_only_be_caused_by_one_action_, ExceptionType.Validation);
        }
    }
}
