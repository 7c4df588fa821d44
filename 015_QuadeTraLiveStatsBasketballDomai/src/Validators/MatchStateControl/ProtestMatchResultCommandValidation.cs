/*
 * Guards protesting a match result. A protest is only accepted once the fixture is Finished and
 * before it is Completed, which the error text ties to official confirmation.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class ProtestMatchResultCommandValidation : CommandValidation<ProtestMatchResultCommand> {
    public ProtestMatchResultCommandValidation() {
        AddValidation(ValidateProtestMatchResultCommand);
    }

    private static void ValidateProtestMatchResultCommand(ProtestMatchResultCommand command, Fixture fixture) {
        // Completed and Cancelled each get their own error, and Finished passes. InGame and any
        // other state land in default and are reported as not yet finished.
        switch (fixture.MatchState) {
            case MatchState.Completed:
                ErrorCode.CannotProtestGameResultAfterItWasOfficiallyConfirmed.Throw(Resources.CannotProtestGameResultAfterItWasOfficiallyConfirmed);
                break;
            case MatchState.Cancelled:
                ErrorCode.CannotProtestGameResultSinceGameWasCancelled.Throw(Resources.CannotProtestGameResultSinceGameWasCancelled);
                break;
            case MatchState.Finished:
                // all good
                break;
            default:
                ErrorCode.CannotProtestGameResultUntilGameIsFinished.Throw(Resources.CannotProtestGameResultUntilGameIsFinished);
                break;
        }
    }
}
