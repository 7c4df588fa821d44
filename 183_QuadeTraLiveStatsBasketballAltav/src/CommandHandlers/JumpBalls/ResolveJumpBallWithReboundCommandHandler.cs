/*
 * Loads the fixture and resolves the jump-ball situation named by JumpBallSituationId as a
 * rebound. It passes the player and the command's UTC time, then stores the fixture. No team id is
 * passed, so the player alone identifies who rebounded.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class ResolveJumpBallWithReboundCommandHandler : CommandHandlerBase<ResolveJumpBallWithReboundCommand>
	{
		public ResolveJumpBallWithReboundCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(ResolveJumpBallWithReboundCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.ResolveJumpBallSituationRebound(command.ActualTimeUtc, command.JumpBallSituationId, command.PlayerId);
			Repository.Store(fixture);
		}
	}
}
