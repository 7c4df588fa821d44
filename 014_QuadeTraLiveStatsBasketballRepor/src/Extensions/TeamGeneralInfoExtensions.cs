/*
 * Picks a team's code and name for the scoresheet in local or international form. A null team
 * yields an empty string. International falls back to the local value when the international one
 * is blank, and any other NamesFormat throws ArgumentOutOfRangeException.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class TeamGeneralInfoExtensions
    {
        public static string GetCode(this TeamGeneralInfoDtoV2 dto, NamesFormat namesFormat)
        {
            if (dto == null)
            {
                return string.Empty;
            }

            // A non-blank LongCode is returned for either format and the NamesFormat switch is
            // skipped, so even an out-of-range format does not throw here.
            if (!string.IsNullOrWhiteSpace(dto.LongCode))
            {
                return dto.LongCode;
            }

            return namesFormat switch
            {
                NamesFormat.Local => dto.ShortCode,
                NamesFormat.International => string.IsNullOrWhiteSpace(dto.CodeInternational)
                    ? dto.ShortCode
                    : dto.CodeInternational,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }
 
        public static string GetName(this TeamGeneralInfoDtoV2 dto, NamesFormat namesFormat)
        {
            if (dto == null)
            {
                return string.Empty;
            }

            return namesFormat switch
            {
                NamesFormat.Local => dto.Name,
                NamesFormat.International => string.IsNullOrWhiteSpace(dto.NameInternational)
                    ? dto.Name
                    : dto.NameInternational,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }
    }
}
