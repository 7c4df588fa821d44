/*
 * Formats a color as the prefix plus uppercase RGB hex, such as #FF0000; alpha is dropped.
 */
using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;

public static class ColorExtensions
{
    public static string ToHex(this Color color, string prefix = "#") => $"{prefix}{color.R:X2}{color.G:X2}{color.B:X2}";
}
