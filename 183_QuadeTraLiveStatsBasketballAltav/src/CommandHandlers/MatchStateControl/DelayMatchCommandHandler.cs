/*
 * Loads the fixture, sets a match delay through DelayMatch using the command's Delay value and
 * start-delay reason, and stores it. Both values are passed unchanged, with no validation in this
 * handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class DelayMatchCommandHandler : CommandHandlerBase<DelayMatchCommand>
	{
		public DelayMatchCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(DelayMatchCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.DelayMatch(command.Delay, command.StartDelayReason);
			Repository.Store(fixture);
		}
	}
}
