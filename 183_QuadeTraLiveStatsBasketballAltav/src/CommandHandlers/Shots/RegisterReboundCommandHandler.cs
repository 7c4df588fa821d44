/*
 * Loads the fixture, records a rebound on the shot named by ShotId at the command's clock time
 * through RegisterRebound, and stores it. The command's Team value and player id are passed
 * unchanged.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class RegisterReboundCommandHandler : CommandHandlerBase<RegisterReboundCommand>
	{
		public RegisterReboundCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RegisterReboundCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RegisterRebound(command.ShotId, command.ClockTime, command.Team, command.PlayerId);
			Repository.Store(fixture);
		}
	}
}
