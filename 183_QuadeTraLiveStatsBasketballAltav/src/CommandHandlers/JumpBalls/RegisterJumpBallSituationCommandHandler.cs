/*
 * Loads the fixture, registers a jump-ball situation with the command's reason, and stores the
 * fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class RegisterJumpBallSituationCommandHandler : CommandHandlerBase<RegisterJumpBallSituationCommand>
	{
		public RegisterJumpBallSituationCommandHandler(IRepository repository)
			: base(repository)
		{

		}

		protected override void Execute(RegisterJumpBallSituationCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			// Only the ActualTimeUtc part of the command's ClockTime reaches the fixture; the rest
			// of that value is not passed on.
			fixture.RegisterJumpBallSituation(command.ClockTime.ActualTimeUtc, command.Reason);
			Repository.Store(fixture);
		}
	}
}
