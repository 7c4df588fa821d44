/*
 * Loads the fixture by the command's id, prepares the following period through SetupNextPeriod,
 * and stores it. The command carries no period details; the fixture works from its own current
 * state.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.PeriodControl
{
	public class SetupNextPeriodCommandHandler : CommandHandlerBase<SetupNextPeriodCommand>
	{
		public SetupNextPeriodCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(SetupNextPeriodCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.SetupNextPeriod();
			Repository.Store(fixture);
		}
	}
}
