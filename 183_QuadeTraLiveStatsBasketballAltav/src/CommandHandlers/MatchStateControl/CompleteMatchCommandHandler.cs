/*
 * Loads the fixture, records the final spectator count, marks the match complete, and stores it.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class CompleteMatchCommandHandler : CommandHandlerBase<CompleteMatchCommand>
	{
		public CompleteMatchCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(CompleteMatchCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			// The spectator count is applied before CompleteMatch, so the count is already on the
			// fixture when completion runs.
			fixture.UpdateSpectatorsCount(command.SpectatorsCount);
			fixture.CompleteMatch();
			Repository.Store(fixture);
		}
	}
}
