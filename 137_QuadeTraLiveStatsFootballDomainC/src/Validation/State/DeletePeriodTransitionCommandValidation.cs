/*
 * Allows deleting a phase transition only when the deletion cannot disturb later actions. The
 * target must be a phase action and is normally the last entry in the action log. One exception
 * lets a phase end be deleted while its own confirmation is the only action after it.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class DeletePeriodTransitionCommandValidation : FootballCommandValidation<DeletePeriodTransitionCommand>
    {
        public DeletePeriodTransitionCommandValidation()
        {
            AddValidation(new GameNotCompletedValidation());
            AddValidation(ValidatePhaseTransitionDeletion);
        }

        private static void ValidatePhaseTransitionDeletion(DeletePeriodTransitionCommand command, Fixture fixture)
        {
            GameAction gameAction = fixture.ActionLog.GetGameAction(command.GameActionId);

            // If the lookup yields null, this type test also fails and the command is rejected the
            // same way.
            if (!(gameAction is IPhaseAction))
            {
                throw ErrorCodes.Game.CannotDeletePeriodTransition.Exception(Resources.Fixture_Validation_DeletePeriodTransition_cannot_Delete_Unsupported_period_transition);
            }

            PhaseEndAction phaseEndAction = gameAction as PhaseEndAction;
            GameAction[] reversedActionLog = fixture.ActionLog.ReverseEnumerate().ToArray();
            
            // reversedActionLog[0] is the newest action and [1] the one before it; the length
            // guard keeps [1] in range. E.g. for a log ending with end #7 and then confirm #8,
            // where #7's PhaseConfirm is #8, deleting #7 returns here.
            if (phaseEndAction != null && reversedActionLog.Length >= 2 && reversedActionLog[1].Id == command.GameActionId)
            {
                if (reversedActionLog.FirstOrDefault()?.Id == phaseEndAction.PhaseConfirm?.Id)
                {
                    return;
                }
            }

            // Every other case needs the target to be the newest action, so any action registered
            // after it blocks the deletion.
            if (fixture.ActionLog.LastOrDefault()?.Id != command.GameActionId)
            {
                throw ErrorCodes.Game.CannotDeletePeriodTransition.Exception(Resources.Fixture_ValidatePeriodTransitionDeleted_Cannot_delete_period_transition_action_if_there_are_other_actions_registered_after_it_);
            }
        }
    }
}
