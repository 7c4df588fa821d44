/*
 * Loads a fixture, applies whichever sections of a general-information update the command carries,
 * and stores it. A null section is skipped, so that part of the fixture stays unchanged, and
 * missing license options fall back to DefaultLicenseOptions. Game details and officials are
 * translated from their DTO form before the fixture sees them.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
	public class UpdateGeneralGameInformationCommandHandler : CommandHandlerBase<UpdateGeneralGameInformationCommand>
	{
		public UpdateGeneralGameInformationCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(UpdateGeneralGameInformationCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);

			// set license options before applying rules
			fixture.SetLicenseOptions(command.LicenseOptions ?? new DefaultLicenseOptions());

			if (command.GameDetails != null)
				fixture.UpdateGeneralInformation(command.GameDetails.Translate());

			if (command.Officials != null)
				fixture.UpdateOfficials(command.Officials.Select(DtoExtensions.Translate).ToArray());
			
			// Once MatchState is anything other than NotStarted, the operating mode, rules and
			// statisticians in the command are skipped without an error.
			if (fixture.MatchState == MatchState.NotStarted)
			{
				if (command.OperatingMode != null)
					fixture.UpdateOperatingMode(command.OperatingMode);

				if (command.GameRules != null)
					fixture.UpdateGameRules(command.GameRules.ToDomain());

				// Statisticians are mapped to domain objects and gathered into a read-only set
				// before they are handed over.
				if (command.Statisticians != null)
					fixture.UpdateStatisticians(command.Statisticians.Select(DtoExtensions.ToDomain).ToReadOnlySet());
			}
			
			Repository.Store(fixture);
		}
	}
}
