/*
 * Applies a general game-setup update to the fixture section by section. A null section is skipped
 * and leaves the fixture's current values in place. Game details and officials are accepted in any
 * match state, but operating mode, rules and statisticians are applied only while the match is
 * pre-game.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup;

public class UpdateGeneralGameInformationCommandHandler : CommandHandlerBase<UpdateGeneralGameInformationCommand>
{
    public UpdateGeneralGameInformationCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, UpdateGeneralGameInformationCommand command)
    {
        // License options are applied on every call, with no null check.
        fixture.SetLicenseOptions(command.LicenseOptions.ToDto());

        if (command.GameDetails != null)
        {
            // The id is generated on the command details before Translate runs, so the translated
            // details carry it.
            IdHelper.GenerateGameLiveStatsId(fixture, command.GameDetails);

            fixture.UpdateGeneralInformation(command.GameDetails.Translate());
        }

        if (command.Officials != null)
        {
            // Officials get their Pno first and then their LiveStatsIds, both before translation
            // into domain officials.
            IdHelper.GenerateOfficialsPno(command.Officials);
            IdHelper.GenerateOfficialsLiveStatsId(fixture, command.Officials);

            fixture.UpdateOfficials(command.Officials.Select(x => x.Translate()).ToArray());
        }

        // Once the match has left pre-game, these three sections are dropped without an error.
        if (MatchState.PreGame == fixture.MatchState)
        {
            if (command.OperatingMode != null)
            {
                fixture.UpdateOperatingMode(command.OperatingMode.Translate());
            }

            if (command.GameRules != null)
            {
                fixture.UpdateGameRules(command.GameRules.Translate());
            }

            if (command.Statisticians != null)
            {
                fixture.UpdateStatisticians(new ReadOnlySet<Statistician>(command.Statisticians
                                                                                  .Select(x => x.Translate())));
            }
        }
    }
}
