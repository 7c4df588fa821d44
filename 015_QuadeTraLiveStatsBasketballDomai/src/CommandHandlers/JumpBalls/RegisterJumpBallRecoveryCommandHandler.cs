/*
 * Registers a recovery after a jump ball. The handler translates the command's clock time and team
 * before the fixture records which team recovered.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public class RegisterJumpBallRecoveryCommandHandler : CommandHandlerBase<RegisterJumpBallRecoveryCommand>
{
    public RegisterJumpBallRecoveryCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, RegisterJumpBallRecoveryCommand command) =>
        fixture.RegisterJumpBallRecovery(command.ClockTime.Translate(), command.TeamId.Translate());
}
