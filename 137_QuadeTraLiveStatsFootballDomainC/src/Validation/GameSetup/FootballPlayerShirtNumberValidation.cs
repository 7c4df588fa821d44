/*
 * Checks the active players of both teams in an UpdatePlayersCommand and throws on the first bad
 * shirt number. The checks run only when the base class lets them through via the command's
 * Validate flag. Each team gets its own set of numbers, so the same number may appear once in each
 * team.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    /// <summary>
    /// Basic implementation of player shirt number validation
    /// </summary>
    internal class FootballPlayerShirtNumberValidation : GameSetupDataValidationBase<UpdatePlayersCommand>
    {
      protected override void ValidateGameSetupCommand(UpdatePlayersCommand command, Fixture fixture)
      {
         // Team one is fully checked before team two, so an error in team one is the one reported
         // even if team two also fails.
         ValidatePlayers(command.TeamOnePlayers);
         ValidatePlayers(command.TeamTwoPlayers);
      }

      private void ValidatePlayers(IEnumerable<Player> players)
      {
         // A null player list is rejected here rather than failing inside the loop.
         Guard.ArgumentNotNull(players, nameof(players));
         // Holds the raw number strings already seen in this team; "7" and "07" are different
         // strings and both pass this check.
         var playingNumbers = new HashSet<string>();

         // Inactive players are skipped entirely, so they may have a missing, repeated or
         // non-numeric number.
         foreach (var player in players.Where(p => p.IsActive))
         {
            // Empty and whitespace-only numbers both count as missing.
            if (string.IsNullOrWhiteSpace(player.PlayingNumber))
            {
               throw ErrorCodes.Teams.PlayingNumberIsMissing.Exception(Resources.PlayingNumbersMustBeSet);
            }

            // HashSet.Add returns false for a repeat, so the second player carrying a number
            // triggers the error.
            if (!playingNumbers.Add(player.PlayingNumber))
            {
               throw ErrorCodes.Teams.PlayingNumbersNotUnique.Exception(Resources.PlayingNumbersMustBeUniqueWithinTeam);
            }

            // Uniqueness is tested before the numeric check, so two players both numbered "A"
            // report a duplicate rather than a non-numeric number.
            if (!int.TryParse(player.PlayingNumber, out _))
            {
               throw ErrorCodes.Teams.PlayerShirtNumberNotNumeric.Exception(Resources.PlayerShirtNumberValidation_ValidatePlayers_Player_shirt_number_must_be_numeric_);
            }
         }
      }
   }
}
