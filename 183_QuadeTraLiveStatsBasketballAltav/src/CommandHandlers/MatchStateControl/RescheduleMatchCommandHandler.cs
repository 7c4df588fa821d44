/*
 * Loads the fixture by the command's id, calls RescheduleMatch, and stores it. No new date or time
 * is passed, so the command carries nothing beyond the fixture id.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class RescheduleMatchCommandHandler : CommandHandlerBase<RescheduleMatchCommand>
	{
		public RescheduleMatchCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RescheduleMatchCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RescheduleMatch();
			Repository.Store(fixture);
		}
	}
}
