/*
 * Loads the fixture, records a jump ball stamped only with the command's actual UTC time, and
 * stores the fixture. No players, team or winner are passed at this step.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class RegisterJumpBallCommandHandler : CommandHandlerBase<RegisterJumpBallCommand>
	{
		public RegisterJumpBallCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RegisterJumpBallCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RegisterJumpBall(command.ActualTimeUtc);
			Repository.Store(fixture);
		}
	}
}
