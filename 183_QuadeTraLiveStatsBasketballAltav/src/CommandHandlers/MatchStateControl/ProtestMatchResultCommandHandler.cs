/*
 * Loads the fixture named by the command, marks its result as protested through
 * ProtestMatchResult, and stores it. The command supplies only the fixture id, so no protest
 * details are recorded here.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class ProtestMatchResultCommandHandler : CommandHandlerBase<ProtestMatchResultCommand>
	{
		public ProtestMatchResultCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(ProtestMatchResultCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.ProtestMatchResult();
			Repository.Store(fixture);
		}
	}
}
