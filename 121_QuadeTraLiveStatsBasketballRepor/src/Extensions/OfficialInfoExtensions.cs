/*
 * Gets an official's first or last name in the requested format. A null official gives an empty
 * string. Local returns the local field. International prefers the international field but falls
 * back to the local one when the international value is null, empty or whitespace. Any other
 * format throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Extensions
{
    [PublicAPI]
    public static class OfficialInfoExtensions
    {
        public static string GetFirstName(this OfficialInfoDtoV2 official, NamesFormat namesFormat)
        {
            if (official == null)
            {
                return string.Empty;
            }

            switch (namesFormat)
            {
                case NamesFormat.Local:
                    return official.Name;
                case NamesFormat.International:
                    // The fallback means an official with no international name still shows a name
                    // in international reports.
                    return string.IsNullOrWhiteSpace(official.InternationalName) ? official.Name : official.InternationalName;
                default:
                    throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null);
            }
        }

        public static string GetLastName(this OfficialInfoDtoV2 official, NamesFormat namesFormat)
        {
            if (official == null)
            {
                return string.Empty;
            }

            switch (namesFormat)
            {
                case NamesFormat.Local:
                    return official.Surname;
                case NamesFormat.International:
                    return string.IsNullOrWhiteSpace(official.InternationalSurname) ? official.Surname : official.InternationalSurname;
                default:
                    throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null);
            }
        }

    }
}
