/*
 * Allows resuming an action from hold only when the command's action can be looked up as
 * IHoldable. The single registered check throws the resume-specific validation error when that
 * lookup yields null.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;

internal class ResumeGameActionOnHoldCommandValidation : FootballCommandValidation<ResumeGameActionOnHoldCommand>
{
    public ResumeGameActionOnHoldCommandValidation()
    {
        AddValidation(ValidateCanPutOnHold);
    }

    /// <summary>
    /// This check guards resuming. It uses the same IHoldable lookup as the put-on-hold validation
    /// but reports GameActionCanNotBeResumedFromOnHold.
    /// </summary>
    public void ValidateCanPutOnHold(ResumeGameActionOnHoldCommand command, Fixture fixture)
    {
        var action = fixture.ActionLog.GetGameActionAs<IHoldable>(command.GameActionId);
        if (action == null)
        {
            throw ErrorCodes.GameAction.GameActionCanNotBeResumedFromOnHold
                .Exception(Resources.ResumeGameActionOnHoldCommandValidation_ValidateCanPutOnHold_Action_cannot_be_resumed_from_on_hold_, ExceptionType.Validation);
        }
    }
}
