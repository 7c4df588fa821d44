/*
 * Guards interrupting a match. The requested delay must be positive, the match must be InGame, and
 * the game clock must not be running.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class InterruptMatchCommandValidation : CommandValidation<InterruptMatchCommand> {
    public InterruptMatchCommandValidation() {
        AddValidation(ValidateInterruptMatchCommand);
    }

    private static void ValidateInterruptMatchCommand(InterruptMatchCommand command, Fixture fixture) {
        // A Delay of TimeSpan.Zero or below throws ArgumentOutOfRangeException before any fixture
        // state is looked at.
        ArgumentOutOfRangeException.ThrowIfLessThanOrEqual(command.Delay, TimeSpan.Zero, nameof(command.Delay));
        if (fixture.MatchState != MatchState.InGame) {
            ErrorCode.CannotInterruptGameWhichIsNotInProgress.Throw(Resources.CannotInterruptGameWhichIsNotInProgress);
        }

        // A fixture with no game clock counts as a stopped clock, so only a clock that exists and
        // is running blocks the interrupt.
        if (fixture.GameClock?.IsRunning ?? false) {
            ErrorCode.CannotInterruptGameWhileGameClockIsRunning.Throw(Resources.CannotInterruptGameWhileClockIsRunning);
        }
    }
}
