/*
 * Loads the fixture and resolves the jump-ball situation named by JumpBallSituationId as a
 * turnover. Along with the UTC time it passes the player who committed the turnover and the player
 * given the steal, then stores the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class ResolveJumpBallWithTurnoverCommandHandler : CommandHandlerBase<ResolveJumpBallWithTurnoverCommand>
	{
		public ResolveJumpBallWithTurnoverCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(ResolveJumpBallWithTurnoverCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.ResolveJumpBallSituationTurnover(command.ActualTimeUtc, command.JumpBallSituationId, command.TurnoverPlayerId, command.StealPlayerId);
			Repository.Store(fixture);
		}
	}
}
