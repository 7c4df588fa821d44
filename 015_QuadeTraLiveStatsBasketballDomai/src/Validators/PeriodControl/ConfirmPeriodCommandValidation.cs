/*
 * Guards confirming the current period. After the shared GameStateInGameValidation, the current
 * period's PeriodState must be Ended, and every other state is reported with an error matching
 * where the period stands.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.Validators.State;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.PeriodControl;

internal sealed class ConfirmPeriodCommandValidation : CommandValidation<ConfirmCurrentPeriodCommand> {
    public ConfirmPeriodCommandValidation() {
        AddValidation(new GameStateInGameValidation());
        AddValidation(ValidateConfirmCurrentPeriodCommand);
    }

    private static void ValidateConfirmCurrentPeriodCommand(ConfirmCurrentPeriodCommand command, Fixture fixture) {
        // Pending means the period has not started, and Confirmed blocks a second confirmation.
        // Started and any state outside the listed ones both report PeriodIsNotFinished. Only
        // Ended lets the command through.
        switch (fixture.PeriodAggregate.Current.PeriodState) {
            case PeriodState.Pending:
                ErrorCode.PeriodNotStarted.Throw(Resources.PeriodNotStarted);
                break;
            case PeriodState.Started:
                ErrorCode.PeriodIsNotFinished.Throw(Resources.PeriodIsNotFinished);
                break;
            case PeriodState.Confirmed:
                ErrorCode.PeriodIsAlreadyConfirmed.Throw(Resources.PeriodIsAlreadyConfirmed);
                break;
            case PeriodState.Ended:
                // all good
                break;
            default:
                ErrorCode.PeriodIsNotFinished.Throw(Resources.PeriodIsNotFinished);
                break;
        }
    }
}
