/*
 * Loads the fixture by the command's id, ends its current period through FinishCurrentPeriod, and
 * stores it. No time or period number comes from the command, so the fixture's own current period
 * is used.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.PeriodControl
{
	public class FinishCurrentPeriodCommandHandler : CommandHandlerBase<FinishCurrentPeriodCommand>
	{
		public FinishCurrentPeriodCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(FinishCurrentPeriodCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.FinishCurrentPeriod();
			Repository.Store(fixture);
		}
	}
}
