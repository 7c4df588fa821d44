/*
 * Registers a jump ball at the command's UTC time, passing that time straight to the fixture with
 * no translation.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public sealed class RegisterJumpBallCommandHandler : CommandHandlerBase<RegisterJumpBallCommand>
{
    public RegisterJumpBallCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, RegisterJumpBallCommand command) =>
        fixture.RegisterJumpBall(command.ActualTimeUtc);
}
