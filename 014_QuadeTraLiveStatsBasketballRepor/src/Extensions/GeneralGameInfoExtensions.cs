/*
 * Picks the competition name and venue to print from a general game info record, choosing local or
 * international spelling by NamesFormat. A null record yields an empty string. International falls
 * back to the local value when the international one is null, empty or whitespace. A NamesFormat
 * outside the two known values throws ArgumentOutOfRangeException.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class GeneralGameInfoExtensions
    {
        public static string CompetitionName(this GeneralGameInfoDtoV2 dto, NamesFormat namesFormat)
        {
            if (dto == null)
            {
                return string.Empty;
            }

            return namesFormat switch
            {
                NamesFormat.Local => dto.CompetitionName,
                NamesFormat.International => string.IsNullOrWhiteSpace(dto.CompetitionNameInternational)
                    ? dto.CompetitionName
                    : dto.CompetitionNameInternational,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }

        public static string Venue(this GeneralGameInfoDtoV2 dto, NamesFormat namesFormat)
        {
            if (dto == null)
            {
                return string.Empty;
            }

            // The venue falls back independently of the competition name, so one sheet can show an
            // international competition name next to a local venue.
            return namesFormat switch
            {
                NamesFormat.Local => dto.Venue,
                NamesFormat.International => string.IsNullOrWhiteSpace(dto.VenueNameInternational)
                    ? dto.Venue
                    : dto.VenueNameInternational,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }
    }
}
