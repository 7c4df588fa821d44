/*
 * Guards rescheduling. Only a fixture whose match state is Cancelled can be rescheduled, so a
 * match has to be cancelled first; any other state is reported as
 * CannotRescheduleGameUnlessItIsCancelled.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class RescheduleMatchCommandValidation : CommandValidation<RescheduleMatchCommand> {
    public RescheduleMatchCommandValidation() {
        AddValidation(ValidateRescheduleMatchCommand);
    }

    private static void ValidateRescheduleMatchCommand(RescheduleMatchCommand command, Fixture fixture) {
        if (fixture.MatchState != MatchState.Cancelled) {
            ErrorCode.CannotRescheduleGameUnlessItIsCancelled.Throw(Resources.CannotRescheduleGameUnlessItIsCancelled);
        }
    }
}
