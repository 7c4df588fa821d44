using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.Converters;

/// <summary>
/// The class defining a DateFormat converter.
/// </summary>
public class DateFormatConverter : IsoDateTimeConverter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DateFormatConverter"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    public DateFormatConverter(string format)
    {
        // IsoDateTimeConverter applies this custom format string instead of its ISO 8601 default,
        // both when writing and when parsing dates.
        DateTimeFormat = format;
    }
}
