/*
 * Guards finishing a match early with two registered checks. The first is the shared
 * GameStateInGameValidation. The second requires the current period to belong to the second half
 * according to the fixture's ruleset.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Basketball.Domain.Validators.State;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class FinishMatchEarlyCommandValidation : CommandValidation<FinishMatchEarlyCommand> {
    public FinishMatchEarlyCommandValidation() {
        AddValidation(new GameStateInGameValidation());
        AddValidation(ValidateFinishMatchEarlyCommand);
    }

    private static void ValidateFinishMatchEarlyCommand(FinishMatchEarlyCommand command, Fixture fixture) {
        PeriodInfo currentPeriod = fixture.PeriodAggregate.Current;
        // The ruleset decides what counts as the second half. A first-half period falls through to
        // CannotFinishGameEarlyInFirstHalf.
        if (fixture.GameRuleset.IsSecondHalf(currentPeriod.Period)) {
            return;
        }

        ErrorCode.CannotFinishGameEarlyInFirstHalf.Throw(Resources.CannotFinishGameEarlyInTheFirstHalf);
    }
}
