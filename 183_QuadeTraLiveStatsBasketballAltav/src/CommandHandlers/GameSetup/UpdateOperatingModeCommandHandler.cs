/*
 * Loads the fixture named by the command, sets its operating mode to the command's value through
 * UpdateOperatingMode, and stores it. Unlike the general-information handler, it makes no
 * match-state check of its own.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
	public class UpdateOperatingModeCommandHandler : CommandHandlerBase<UpdateOperatingModeCommand>
	{
		public UpdateOperatingModeCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(UpdateOperatingModeCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.UpdateOperatingMode(command.OperatingMode);
			Repository.Store(fixture);
		}
	}
}
