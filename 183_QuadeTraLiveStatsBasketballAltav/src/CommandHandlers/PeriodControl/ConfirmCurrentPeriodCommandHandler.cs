/*
 * Loads the fixture by the command's id, confirms its current period through ConfirmCurrentPeriod,
 * and stores it. No period number is passed; the fixture acts on whichever period it holds as
 * current.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.PeriodControl
{
	public class ConfirmCurrentPeriodCommandHandler : CommandHandlerBase<ConfirmCurrentPeriodCommand>
	{
		public ConfirmCurrentPeriodCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(ConfirmCurrentPeriodCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.ConfirmCurrentPeriod();
			Repository.Store(fixture);
		}
	}
}
