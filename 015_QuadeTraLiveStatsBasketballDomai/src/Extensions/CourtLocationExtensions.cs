/*
 * Converts a domain court location to its DTO, with null giving null. Coordinates are included
 * only when a point exists, and a missing Area or Points becomes its type's default value.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions;

internal static class CourtLocationExtensions
{
    public static CourtLocationInfoDto ToDto(this CourtLocation courtLocation) =>
        courtLocation == null ? null : courtLocation.Point != null ? 
            new CourtLocationInfoDto(courtLocation.Point.X, courtLocation.Point.Y, courtLocation.Area.GetValueOrDefault(), courtLocation.Points.GetValueOrDefault()) :
            new CourtLocationInfoDto(courtLocation.Area.GetValueOrDefault(), courtLocation.Points.GetValueOrDefault());
}
