/*
 * Converts a nullable date to a nullable DateTime at midnight and passes null through.
 */
namespace QuadeTra.eScoresheet.Volleyball.Prematch.Extensions;

public static class DateOnlyExtensions
{
    public static DateTime? ToDateTime(this DateOnly? dateOnly)
    {
        return dateOnly == null
            ? null
            : new DateTime(dateOnly.Value, TimeOnly.MinValue);
    }
}
