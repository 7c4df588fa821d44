/*
 * Writes every configuration entry to the logger as one Info message, with the colons lined up so
 * the values start in the same column.
 */
using System.Text;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.DesktopBase.Extensions;

internal static class LoggerExtensions
{
    internal static void LogConfigurationValues(
        this ILogger logger,
        IDictionary<string, string> dictionary)
    {
        // The dictionary must hold at least one entry, since Max throws on an empty sequence.
        var longestKeyValue = dictionary.Max(x => x.Key.Length);

        var sb = new StringBuilder();

        sb.AppendLine("Application Configuration:");

        foreach (var pair in dictionary)
        {
            // With a longest key of 10 characters, key "Port" (4) pads ":" to width 7, giving
            // "Port ......: value", so every colon lands in the same column.
            sb.AppendLine($"{pair.Key} {":".PadLeft(longestKeyValue - pair.Key.Length + 1, '.')} {pair.Value}");
        }

        logger.Info(sb.ToString());
    }
}
