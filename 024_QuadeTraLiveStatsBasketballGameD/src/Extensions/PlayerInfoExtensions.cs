/*
 * Chooses a player's first name or surname by names format, using the same rule for both parts.
 * Local returns Name or Surname. International returns the international counterpart when it has
 * visible text, and otherwise the local field. A null player maps to an empty string, and any
 * other enum value throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.GameDetails.Extensions
{
    public static class PlayerInfoExtensions
    {
        public static string GetFirstName(this PlayerInfoDtoV2 player, NamesFormat namesFormat)
        {
            if (player == null)
            {
                return string.Empty;
            }
            
            return namesFormat switch
            {
                NamesFormat.Local => player.Name,
                NamesFormat.International => string.IsNullOrWhiteSpace(player.InternationalName)
                    ? player.Name
                    : player.InternationalName,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }

        /// <summary>
        /// Example: InternationalSurname empty and Surname set returns Surname, even under
        /// International.
        /// </summary>
        public static string GetLastName(this PlayerInfoDtoV2 player, NamesFormat namesFormat)
        {
            if (player == null)
            {
                return string.Empty;
            }

            return namesFormat switch
            {
                NamesFormat.Local => player.Surname,
                NamesFormat.International => string.IsNullOrWhiteSpace(player.InternationalSurname)
                    ? player.Surname
                    : player.InternationalSurname,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }
    }
}
