/*
 * Turns any value into its string form for report output, giving an empty string or a
 * caller-supplied default when the value is null.
 */
namespace QuadeTra.eScoresheet.Volleyball.Reporting;

public static class Helper
{
    public static string ToStringOrEmptyIfNull<T>(T value)
    {
        return ToStringOrEmptyIfNull(value, string.Empty);
    }

    public static string ToStringOrEmptyIfNull<T>(T value, string defaultValue)
    {
        return value is null
            ? defaultValue
            : value.ToString();
    }
}
