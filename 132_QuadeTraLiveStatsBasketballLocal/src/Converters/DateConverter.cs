/*
 * Newtonsoft date converter that fixes the format to year-month-day with invariant culture, so
 * time parts are not written.
 */
using System.Globalization;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Converters;

public sealed class DateConverter : IsoDateTimeConverter
{
    public DateConverter()
    {
        DateTimeFormat = @"yyyy'-'MM'-'dd";
        Culture = CultureInfo.InvariantCulture;
    }
}
