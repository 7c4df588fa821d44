/*
 * Registers a jump-ball situation with a reason. The handler passes only the UTC part of the
 * command's clock time, not a translated clock value.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public class RegisterJumpBallSituationCommandHandler : CommandHandlerBase<RegisterJumpBallSituationCommand>
{
    public RegisterJumpBallSituationCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// The reason is translated, but the clock time is reduced to ActualTimeUtc alone.
    /// </summary>
    protected override void Execute(Fixture fixture, RegisterJumpBallSituationCommand command) =>
        fixture.RegisterJumpBallSituation(command.ClockTime.ActualTimeUtc, command.Reason.Translate());
}
