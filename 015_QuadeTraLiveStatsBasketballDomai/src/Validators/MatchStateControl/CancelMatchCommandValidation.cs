/*
 * Guards the cancel command. A fixture can only be cancelled while its match state is InGame, and
 * any other state is reported as CannotCancelGameNotInProgress.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class CancelMatchCommandValidation : CommandValidation<CancelMatchCommand> {
    public CancelMatchCommandValidation() {
        AddValidation(ValidateCancelMatchCommand);
    }

    /// <summary>
    /// Reads only the fixture's match state; the command's own data is not inspected.
    /// </summary>
    private static void ValidateCancelMatchCommand(CancelMatchCommand command, Fixture fixture) {
        if (fixture.MatchState != MatchState.InGame) {
            ErrorCode.CannotCancelGameNotInProgress.Throw(Resources.CannotCancelGameNotInProgress);
        }
    }
}
