/*
 * Rejects an update-players command when any active player in either team has a blank,
 * over-three-character, non-numeric or repeated shirt number, throwing a coded exception at the
 * first failure. ValidateGameSetupCommand runs the same per-team check on team one and then on
 * team two, so a problem in team one is reported before team two is looked at. Each call builds
 * its own set of seen numbers, so the same number may appear once in each team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    /// <summary>
    /// Checks shirt numbers of active players in each team for the ALTAVAN format. Inactive players
    /// are skipped, so they may keep blank or repeated numbers.
    /// </summary>
    class AltavanPlayerShirtNumberValidation : GameSetupDataValidationBase<UpdatePlayersCommand>
    {
        protected override void ValidateGameSetupCommand(UpdatePlayersCommand command, Fixture fixture)
        {
            ValidatePlayers(command.TeamOnePlayers);
            ValidatePlayers(command.TeamTwoPlayers);
        }

        private void ValidatePlayers(IEnumerable<Player> players)
        {
            Guard.ArgumentNotNull(players, nameof(players));

            var playingNumbers = new HashSet<string>();

            var activePlayers = players.Where(p => p.IsActive);
            foreach (var player in activePlayers)
            {
                if (string.IsNullOrWhiteSpace(player.PlayingNumber))
                {
                    throw ErrorCodes.Teams.PlayingNumbersMustBeSet.Exception(Resources.PlayingNumbersMustBeSet);
                }

                // Length is checked before parsing, so "1000" fails here with the range error and
                // never reaches TryParse, while up to three characters such as "7", "07" or "007"
                // pass on.
                if (player.PlayingNumber.Length > 3)
                {
                    throw ErrorCodes.Teams.PlayerShirtNumberMustBeInValidRange.Exception(Resources.PlayerShirtNumberValidation_ValidatePlayers_Player_number_must_be_between_000_999_);
                }

                if (!int.TryParse(player.PlayingNumber, out _))
                {
                    throw ErrorCodes.Teams.PlayerShirtNumberMustBeNumeric.Exception(Resources.PlayerShirtNumberValidation_ValidatePlayers_Player_shirt_number_must_be_numeric_);
                }

                // Add returns false for a repeat, and the set compares the text, so "7" and "07"
                // count as different numbers.
                if (!playingNumbers.Add(player.PlayingNumber))
                {
                    throw ErrorCodes.Teams.PlayerShirtNumberMustBeUniqueWithinTheTeam.Exception(Resources.PlayingNumbersMustBeUniqueWithinTeam);
                }
            }
        }
    }
}
