/*
 * Loads the fixture by the command's id, applies CancelMatch with no further input, and stores it.
 * This handler adds no check of its own on the current match state.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class CancelMatchCommandHandler : CommandHandlerBase<CancelMatchCommand>
	{
		public CancelMatchCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(CancelMatchCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.CancelMatch();
			Repository.Store(fixture);
		}
	}
}
