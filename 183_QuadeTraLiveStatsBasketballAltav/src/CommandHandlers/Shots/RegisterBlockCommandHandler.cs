/*
 * Loads the fixture, records a block by the given player through RegisterBlock, and stores it. The
 * shot is identified by ShotActionNo, an action number, rather than by an id.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class RegisterBlockCommandHandler : CommandHandlerBase<RegisterBlockCommand>
	{
		public RegisterBlockCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RegisterBlockCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RegisterBlock(command.ShotActionNo, command.PlayerId);
			Repository.Store(fixture);
		}
	}
}
