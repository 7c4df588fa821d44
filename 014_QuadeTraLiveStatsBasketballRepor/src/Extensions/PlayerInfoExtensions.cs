/*
 * Picks a player's first name or surname in local or international form by NamesFormat. A null
 * player yields an empty string. International falls back to the local name when the international
 * one is null, empty or whitespace, and any other NamesFormat throws ArgumentOutOfRangeException.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class PlayerInfoExtensions
    {
        public static string GetFirstName(this PlayerInfoDtoV2 player,NamesFormat namesFormat)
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

        public static string GetLastName(this PlayerInfoDtoV2 player, NamesFormat namesFormat)
        {
            if (player == null)
            {
                return string.Empty;
            }

            // The surname fallback is decided separately from the first name, so a player with
            // only an international first name prints it beside the local surname.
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
