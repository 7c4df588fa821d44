/*
 * Guards the finish command. Only a fixture whose match state is InGame may be finished; any other
 * state is reported as CannotFinishGameWhichIsNotInProgress.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class FinishMatchCommandValidation : CommandValidation<FinishMatchCommand> {
    public FinishMatchCommandValidation() {
        AddValidation(ValidateFinishMatchCommand);
    }

    /// <summary>
    /// The command's contents are not inspected; the decision rests on fixture.MatchState alone.
    /// </summary>
    private static void ValidateFinishMatchCommand(FinishMatchCommand command, Fixture fixture) {
        if (fixture.MatchState != MatchState.InGame) {
            ErrorCode.CannotFinishGameWhichIsNotInProgress.Throw(Resources.CannotFinishGameWhichIsNotInProgress);
        }
    }
}
