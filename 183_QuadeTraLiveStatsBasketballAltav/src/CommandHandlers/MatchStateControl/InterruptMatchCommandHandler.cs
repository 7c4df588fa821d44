/*
 * Loads the fixture and interrupts the match through InterruptMatch, passing the period time at
 * which play stopped, the delay and the interruption reason unchanged. It then stores the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class InterruptMatchCommandHandler : CommandHandlerBase<InterruptMatchCommand>
	{
		public InterruptMatchCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(InterruptMatchCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.InterruptMatch(command.PeriodTime, command.Delay, command.InterruptionReason);
			Repository.Store(fixture);
		}
	}
}
