/*
 * Writes a dictionary of configuration settings to the log as one Notice entry, with one
 * dot-aligned key/value line per setting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeTra.Logging;
using ILogger = QuadeTra.Logging.ILogger;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.Logging
{
    internal class ConfigurationLogger
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<ConfigurationLogger>();

        internal static void LogConfigurationValues(Dictionary<string, string> dictionary)
        {
            // Max throws InvalidOperationException on an empty dictionary, so callers must pass at
            // least one entry.
            int longestKey = dictionary.Max(x => x.Key.Length);

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Application Configuration:");
            foreach (KeyValuePair<string, string> keyValuePair in dictionary)
            {
                // With a longest key of 8 characters, "Port" gets ":" padded to "....:", giving
                // "Port ....: v". The 8-character key gets a bare ":", so both colons fall in
                // column 10.
                stringBuilder.AppendLine(keyValuePair.Key + " "+ ":".PadLeft(longestKey - keyValuePair.Key.Length + 1,'.') + " " + keyValuePair.Value);
            }

            Logger.Notice(stringBuilder.ToString());
        }
    }
}
