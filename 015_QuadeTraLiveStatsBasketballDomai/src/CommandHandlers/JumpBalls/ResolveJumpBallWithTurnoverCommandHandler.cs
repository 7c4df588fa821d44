/*
 * Resolves a pending jump-ball situation as a turnover. The handler passes the situation id, the
 * turnover player and the steal player to the fixture unchanged.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public class ResolveJumpBallWithTurnoverCommandHandler : CommandHandlerBase<ResolveJumpBallWithTurnoverCommand>
{
    public ResolveJumpBallWithTurnoverCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// Of all the values, only the turnover subtype is translated; the time and all ids pass
    /// through as given.
    /// </summary>
    protected override void Execute(Fixture fixture, ResolveJumpBallWithTurnoverCommand command) =>
        fixture.ResolveJumpBallSituationTurnover(command.ActualTimeUtc, command.JumpBallSituationId,
                                                 command.TurnoverPlayerId, command.TurnoverSubtype.Translate(),
                                                 command.StealPlayerId);
}
