/*
 * Guards deleting the most recent period transition. After the shared GameStateInGameValidation,
 * it checks the current period's state against the last primary action recorded on the fixture. No
 * primary action may sit at or beyond the period the transition affects, and the action that
 * produced the period's current state must be recorded. The first game period can only have its
 * end transition removed.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Basketball.Domain.Validators.State;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.PeriodControl;

internal class DeleteCurrentPeriodTransitionCommandValidation :
    CommandValidation<DeleteCurrentPeriodTransitionCommand> {
    public DeleteCurrentPeriodTransitionCommandValidation() {
        AddValidation(new GameStateInGameValidation());
        AddValidation(ValidateDeleteCurrentPeriodTransitionCommand);
    }

    private static void ValidateDeleteCurrentPeriodTransitionCommand(DeleteCurrentPeriodTransitionCommand command,
        Fixture fixture) {
        var currentPeriod = fixture.PeriodAggregate.GetCurrent();

        // For the first game period only an Ended period passes this guard; a Started or Pending
        // first period is rejected.
        if (currentPeriod.Period.IsFirstGamePeriod) {
            // cannot delete transitions to the first game period, other then End Game
            if (currentPeriod.Started || currentPeriod.Pending) {
                ErrorCode.InvalidPeriodTransitionDeletion.Throw(Resources.CannotDeletePeriodTransition);
            }
        }

        var lastPrimaryAction = fixture.GetLastPrimaryAction();

        if (currentPeriod.Ended) {
            // An ended period tolerates actions in the same period but not later ones. With the
            // second period ended, an action in the second period passes, while one in the third
            // period is rejected.
            if (lastPrimaryAction is not null && lastPrimaryAction.Period > currentPeriod.Period) {
                ErrorCode.InvalidPeriodTransitionDeletion.Throw(Resources.CannotDeletePeriodTransition);
            }

            if (currentPeriod.FinishActionId is null) {
                // cannot delete transitions if the period has no finish
                ErrorCode.PeriodIsInvalid.Throw(Resources.CannotDeletePeriodTransition);
            }
        } else if (currentPeriod.Started) {
            // Once a period has started, even one action in that same period blocks deleting the
            // transition, hence >= rather than >.
            if (lastPrimaryAction is not null && lastPrimaryAction.Period >= currentPeriod.Period) {
                ErrorCode.InvalidPeriodTransitionDeletion.Throw(Resources.CannotDeletePeriodTransition);
            }

            if (currentPeriod.StartActionId is null) {
                // cannot delete transitions if the period has no start
                ErrorCode.PeriodIsInvalid.Throw(Resources.CannotDeletePeriodTransition);
            }
        } else if (currentPeriod.Pending) {
            if (lastPrimaryAction is not null && lastPrimaryAction.Period >= currentPeriod.Period) {
                ErrorCode.InvalidPeriodTransitionDeletion.Throw(Resources.CannotDeletePeriodTransition);
            }

            if (currentPeriod.SetupActionId is null) {
                // cannot delete transitions if the period has no setup
                ErrorCode.PeriodIsInvalid.Throw(Resources.CannotDeletePeriodTransition);
            }
        }
    }
}
