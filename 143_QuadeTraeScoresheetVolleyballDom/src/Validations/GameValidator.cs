/*
 * Checks the starting lineups against the game setup and the ruleset's players-on-court count.
 * Each team's lineup is reduced to distinct player ids, and its size is compared to that count.
 * Every id must then belong to an active player on the same team's roster, matched by LiveStatsId.
 */
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.Domain.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;

using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.ErrorCodes;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.ErrorCodes.Game;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using static QuadeTra.LiveStats.Core.Guard;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Validations;

internal static class GameValidator
{
    internal static void ValidateStartingLineups(StartingLineupContainer startingLineups, GameSetup.GameSetup gameSetup)
    {
        ArgumentNotNull(startingLineups.TeamOneLineup, nameof(startingLineups.TeamOneLineup));
        ArgumentNotNull(startingLineups.TeamTwoLineup, nameof(startingLineups.TeamTwoLineup));

        ArgumentNotNull(gameSetup, nameof(gameSetup));

        // Distinct means a player listed twice counts once: with six players on court, a lineup
        // naming one player twice plus four others gives five ids and fails.
        var teamOnePlayersOnCourt = startingLineups.TeamOneLineup.Select(x => x.PlayerId).Distinct().ToArray();
        var teamTwoPlayersOnCourt = startingLineups.TeamTwoLineup.Select(x => x.PlayerId).Distinct().ToArray();

        if (teamOnePlayersOnCourt.Length != Ruleset.Player.PlayersOnCourt
            || teamTwoPlayersOnCourt.Length != Ruleset.Player.PlayersOnCourt)
        {
            throw Shared.ErrorCodes.FormatException(InvalidStartingLineupsValues, Resources.StartingLineups_NotCorrectPlayersNumberOnCourt, Ruleset.Player.PlayersOnCourt);
        }

        var activeTeamOneIds = gameSetup.TeamOnePlayers.Where(p => p.Active).Select(p => p.Id.LiveStatsId).ToArray();
        var activeTeamTwoIds = gameSetup.TeamTwoPlayers.Where(p => p.Active).Select(p => p.Id.LiveStatsId).ToArray();

        // Intersect keeps only the ids also found among the active roster ids, so the count equals
        // the lineup length only when no on-court player is inactive or from outside that team's
        // roster.
        if (teamOnePlayersOnCourt.Intersect(activeTeamOneIds).Count() != teamOnePlayersOnCourt.Length
            || teamTwoPlayersOnCourt.Intersect(activeTeamTwoIds).Count() != teamTwoPlayersOnCourt.Length)
        {
            throw Shared.ErrorCodes.FormatException(InvalidStartingLineupsValues, Resources.StartingLineups_NotAllPlayersOnCourtActive);
        }
    }
}
