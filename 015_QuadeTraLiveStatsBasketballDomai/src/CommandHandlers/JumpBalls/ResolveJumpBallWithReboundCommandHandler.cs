/*
 * Resolves a pending jump-ball situation as a rebound. The situation id, the rebounding player's
 * id and the UTC time all go to the fixture unchanged.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public class ResolveJumpBallWithReboundCommandHandler : CommandHandlerBase<ResolveJumpBallWithReboundCommand>
{
    public ResolveJumpBallWithReboundCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, ResolveJumpBallWithReboundCommand command) =>
        fixture.ResolveJumpBallSituationRebound(command.ActualTimeUtc, command.JumpBallSituationId,
                                                command.PlayerId);
}
