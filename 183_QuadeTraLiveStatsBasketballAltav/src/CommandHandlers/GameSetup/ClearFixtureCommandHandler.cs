/*
 * Loads the fixture named by the command's FixtureId, has it clear its own contents through
 * CleanFixture, and then passes the same instance back to the repository with Store. No other
 * input is read.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
	public class ClearFixtureCommandHandler : CommandHandlerBase<ClearFixtureCommand>
	{
		public ClearFixtureCommandHandler(IRepository repository)
			: base(repository)
		{
		}

		protected override void Execute(ClearFixtureCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.CleanFixture();
			Repository.Store(fixture);
		}
	}
}
