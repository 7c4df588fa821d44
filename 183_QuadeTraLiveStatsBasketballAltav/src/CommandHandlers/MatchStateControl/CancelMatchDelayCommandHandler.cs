/*
 * Loads the fixture, calls CancelDelayMatch to undo a match delay, and stores it. The command
 * supplies only the fixture id, so no reason or time accompanies the cancellation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class CancelMatchDelayCommandHandler : CommandHandlerBase<CancelMatchDelayCommand>
	{
		public CancelMatchDelayCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(CancelMatchDelayCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.CancelDelayMatch();
			Repository.Store(fixture);
		}
	}
}
