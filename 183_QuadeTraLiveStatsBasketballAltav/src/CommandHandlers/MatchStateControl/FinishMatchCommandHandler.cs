/*
 * Loads the fixture by the command's id, calls FinishMatch with no further input, and stores it.
 * No spectator count is taken here, unlike the complete-match handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class FinishMatchCommandHandler : CommandHandlerBase<FinishMatchCommand>
	{
		public FinishMatchCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(FinishMatchCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.FinishMatch();
			Repository.Store(fixture);
		}
	}
}
