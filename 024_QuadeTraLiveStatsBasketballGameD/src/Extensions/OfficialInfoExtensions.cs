/*
 * Resolves an official's first name and surname in the requested names format. Local reads Name or
 * Surname directly. International uses InternationalName or InternationalSurname unless that value
 * is null, empty or whitespace, in which case it falls back to the local field. A null official
 * gives an empty string, and an undefined format value throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.GameDetails.Extensions
{
    public static class OfficialInfoExtensions
    {
        public static string GetFirstName(this OfficialInfoDtoV2 official, NamesFormat namesFormat)
        {
            if (official == null)
            {
                return string.Empty;
            }
            
            return namesFormat switch
            {
                NamesFormat.Local => official.Name,
                NamesFormat.International => string.IsNullOrWhiteSpace(official.InternationalName)
                    ? official.Name
                    : official.InternationalName,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }

        /// <summary>
        /// Each part falls back on its own, so an international first name can pair with a local
        /// surname.
        /// </summary>
        public static string GetLastName(this OfficialInfoDtoV2 official, NamesFormat namesFormat)
        {
            if (official == null)
            {
                return string.Empty;
            }

            return namesFormat switch
            {
                NamesFormat.Local => official.Surname,
                NamesFormat.International => string.IsNullOrWhiteSpace(official.InternationalSurname)
                    ? official.Surname
                    : official.InternationalSurname,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }
    }
}
