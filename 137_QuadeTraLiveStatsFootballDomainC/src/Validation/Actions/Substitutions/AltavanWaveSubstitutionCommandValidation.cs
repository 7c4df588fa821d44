/*
 * A wave substitution replaces both teams' line-ups. It first requires that the game is not over.
 * Each team's outfield list must then have no duplicates and at most 11 entries. Finally, every
 * listed player plus that team's goalkeeper must pass the active-player check, team one before
 * team two.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using System.Collections.Generic;
using System.Linq;
using static QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players.PlayerValidation;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions
{
    public class AltavanWaveSubstitutionCommandValidation : FootballCommandValidation<WaveSubstitutionCommand>
    {
        public AltavanWaveSubstitutionCommandValidation()
        {
            AddValidation(new GameIsNotOverValidation());
            AddValidation(ValidateNewLineUp);
        }

        private static void ValidateNewLineUp(WaveSubstitutionCommand command, Fixture fixture)
        {
            // Uniqueness is checked before the goalkeeper is appended, so it covers only the
            // listed players.
            ValidatePlayersAreUnique(command.TeamOnePlayers);
            ValidatePlayersAreUnique(command.TeamTwoPlayers);

            var teamOnePlayersValidation = CreatePlayersAreActiveValidation(command.TeamOnePlayers, command.TeamOneGoalKeeper, TeamId.TeamOne);
            var teamTwoPlayersValidation = CreatePlayersAreActiveValidation(command.TeamTwoPlayers, command.TeamTwoGoalKeeper, TeamId.TeamTwo);

            teamOnePlayersValidation.Validate(command, fixture);
            teamTwoPlayersValidation.Validate(command, fixture);
        }

        private static void ValidatePlayersAreUnique(IReadOnlyCollection<int> players)
        {
            // For example, [4, 7, 7] has 2 distinct ids against a count of 3, so it throws.
            if (players.Distinct().Count() != players.Count)
                throw ErrorCodes.Substitutions.UpdateStartingLineupTeamIdsContainsDuplicates.Exception(Resources.Fixture_ValidatePlayersForUpdatingStartingLineUp);

            // This uses the same error code as the duplicate case but a different message. Twelve
            // listed players throw.
            if (players.Count > 11)
                throw ErrorCodes.Substitutions.UpdateStartingLineupTeamIdsContainsDuplicates.Exception(Resources.TeamExceedsStarterPlayerCountLimit);
        }

        /// <summary>
        /// The selector ignores the command and returns the captured list with the goalkeeper
        /// appended. Eleven players give twelve ids to check.
        /// </summary>
        private static PlayerValidation<WaveSubstitutionCommand> CreatePlayersAreActiveValidation(IEnumerable<int> players, int goalKeeper, TeamId teamId) =>
            ForMultiplePlayers<WaveSubstitutionCommand>(_ => players.Append(goalKeeper).ToArray(), teamId).WithPlayerIsActive();
    }
}
