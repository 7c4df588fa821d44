/*
 * Loads the fixture, records through RegisterJumpBallRecovery which team recovered a jump ball at
 * the command's clock time, and stores the fixture again. Only a team id is passed; no player is
 * named.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class RegisterJumpBallRecoveryCommandHandler : CommandHandlerBase<RegisterJumpBallRecoveryCommand>
	{
		public RegisterJumpBallRecoveryCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RegisterJumpBallRecoveryCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RegisterJumpBallRecovery(command.ClockTime, command.TeamId);
			Repository.Store(fixture);
		}
	}
}
