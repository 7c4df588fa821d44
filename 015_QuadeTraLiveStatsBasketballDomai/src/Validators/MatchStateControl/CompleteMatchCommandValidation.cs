/*
 * Guards the complete command so that only a Finished fixture can be completed, and every other
 * state maps to its own error code.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class CompleteMatchCommandValidation : CommandValidation<CompleteMatchCommand> {
    public CompleteMatchCommandValidation() {
        AddValidation(ValidateCompleteMatchCommand);
    }

    private static void ValidateCompleteMatchCommand(CompleteMatchCommand command, Fixture fixture) {
        // Completed and Cancelled get their own messages and Finished passes. Any remaining state,
        // InGame included, falls into default and is reported as not finished.
        switch (fixture.MatchState) {
            case MatchState.Completed:
                ErrorCode.CannotCompleteGameWhichIsAlreadyCompleted.Throw(Resources.CannotCompleteGameWhichIsAlreadyCompleted);
                break;
            case MatchState.Cancelled:
                ErrorCode.CannotCompleteGameWhichWasCancelled.Throw(Resources.CannotCompleteGameWhichWasCancelled);
                break;
            case MatchState.Finished:
                // all good
                break;
            default:
                ErrorCode.CannotCompleteGameWhichIsNotFinished.Throw(Resources.CannotCompleteGameWhichIsNotFinished);
                break;
        }
    }
}
