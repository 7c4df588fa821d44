/*
 * Resolves a team's display code and name in the requested names format. A non-blank LongCode
 * overrides the format entirely. Otherwise the code is ShortCode, or under International the
 * CodeInternational value when it is non-blank. The name follows the same local-or-international
 * fallback. A null team yields an empty string.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.GameDetails.Extensions
{
    public static class TeamGeneralInfoExtensions
    {
        public static string GetCode(this TeamGeneralInfoDtoV2 dto, NamesFormat namesFormat)
        {
            if (dto == null)
            {
                return string.Empty;
            }
            
            // Because of this early return, namesFormat is checked only when LongCode is blank, so
            // an invalid format value does not throw if LongCode is set.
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
