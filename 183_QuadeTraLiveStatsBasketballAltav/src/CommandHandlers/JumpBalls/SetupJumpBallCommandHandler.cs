/*
 * Loads the fixture, names one player from each team for the jump ball through SetupJumpBall, and
 * stores the fixture. No time and no winner are given at this step.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class SetupJumpBallCommandHandler : CommandHandlerBase<SetupJumpBallCommand>
	{
		public SetupJumpBallCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(SetupJumpBallCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.SetupJumpBall(command.Team1PlayerId, command.Team2PlayerId);
			Repository.Store(fixture);
		}
	}
}
