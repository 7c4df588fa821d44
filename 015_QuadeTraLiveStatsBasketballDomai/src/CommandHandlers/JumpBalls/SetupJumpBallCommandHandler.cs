/*
 * Sets up a jump ball between one player from each team. Both player ids go to the fixture's
 * SetupJumpBall unchanged.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public class SetupJumpBallCommandHandler : CommandHandlerBase<SetupJumpBallCommand>
{
    public SetupJumpBallCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, SetupJumpBallCommand command) =>
        fixture.SetupJumpBall(command.Team1PlayerId, command.Team2PlayerId);
}
