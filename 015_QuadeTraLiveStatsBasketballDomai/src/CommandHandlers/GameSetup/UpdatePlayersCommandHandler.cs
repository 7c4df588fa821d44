/*
 * Replaces each team's player list from a setup command, with Team1 and Team2 handled
 * independently; a null list leaves that team untouched. For each team, empty entries are dropped,
 * and the rule checks that follow may throw. Ids are then matched to existing coaches and
 * generated. Finally, the translated players go to the fixture along with the shirt set. Team1 is
 * fully applied before Team2 is checked, so a Team2 error is raised after Team1's update has
 * already been made on the fixture.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.Translators;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup;

public class UpdatePlayersCommandHandler : CommandHandlerBase<UpdatePlayersCommand>
{
    public UpdatePlayersCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, UpdatePlayersCommand command)
    {
        if (command.Team1Players != null)
        {
            UpdateTeamPlayers(fixture, TeamIdDto.Team1, command.Team1Players, command.Team1ShirtSet);
        }

        if (command.Team2Players != null)
        {
            UpdateTeamPlayers(fixture, TeamIdDto.Team2, command.Team2Players, command.Team2ShirtSet);
        }
    }

    private static void UpdateTeamPlayers(Fixture fixture, TeamIdDto teamId,
                                          IEnumerable<Commands.GameSetup.Player> commandPlayers, Commands.GameSetup.ShirtSet shirtSet)
    {
        // Entries reporting IsEmpty are removed before every later check and never reach the
        // fixture.
        Commands.GameSetup.Player[] commandedPlayers = commandPlayers.Where(p => !p.IsEmpty()).ToArray();

        // If the fixture disallows adding players, any entry with a manual id aborts the whole
        // team update.
        if (!fixture.IsAddingPlayersAllowed() && commandedPlayers.Any(p => p.Id.IsManual()))
        {
            throw ErrorCode.CannotAddNewPlayers.Exception(Resources.CannotAddNewPlayers);
        }

        if (fixture.GameRuleset.Setup.Configuration.IsPlayerLicenseRequired)
        {
            // Only active players need a non-blank license; inactive entries pass without one.
            if (commandedPlayers.Any(x => x.IsActive && string.IsNullOrWhiteSpace(x.License)))
            {
                throw ErrorCode.PlayerLicenseRequired.Exception(Resources.PlayerLicenseRequired);
            }
        }

        if (fixture.GameRuleset.Setup.Configuration.IsPregamePlayerAsCoachSelectionEnabled)
        {
            var team = fixture.GetTeam(teamId);
            // This runs before the id generation below, so that step sees any LiveStatsId copied
            // from a matching coach.
            PlayerAsCoachHelper.AssignProperIdToPlayerIfAlreadyCoach(commandedPlayers, team.Members);
        }

        IdHelper.GeneratePlayersPno(commandedPlayers);
        IdHelper.GeneratePlayersLiveStatsId(fixture, commandedPlayers);

        var players = commandedPlayers.Select(CommandModelTranslator.Translate).ToArray();
        fixture.UpdateTeamPlayers(teamId, players, shirtSet.Translate());
    }
}
