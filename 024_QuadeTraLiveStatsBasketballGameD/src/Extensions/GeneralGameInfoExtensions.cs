/*
 * Picks a game's competition name or venue in the requested names format. Local returns the plain
 * field as stored. International prefers the international field and falls back to the plain one
 * when it is null, empty or whitespace. A null record yields an empty string, and any format value
 * outside Local and International throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.GameDetails.Extensions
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
