/*
 * Builds StatsD command lines in key:value|type form for timers, counters and gauges, first
 * replacing each listed character in the key with a hyphen.
 */
using System;
using System.Collections.Generic;
using static System.FormattableString;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    internal static class StatsDUtils
    {
        public static string GetTimerCommand(string timingKey, TimeSpan duration)
        {
            return Invariant($"{CleanCommandKey(timingKey)}:{duration.TotalMilliseconds}|ms");
        }

        public static string GetCounterCommand(string counterKey, int value)
        {
            return Invariant($"{CleanCommandKey(counterKey)}:{value}|c");
        }

        public static string GetGaugeCommand(string gaugeKey, double value)
        {
            // Invariant formatting keeps a period as the decimal separator whatever the thread
            // culture, so 2.5 gives key:2.5|g.
            return Invariant($"{CleanCommandKey(gaugeKey)}:{value}|g");
        }

        private static string CleanCommandKey(string commandKey)
        {
            // Example: api/orders:count becomes api-orders-count. A null key throws
            // NullReferenceException at the first Replace.
            string cleanedCommandKey = commandKey;

            foreach (string invalidCharacter in InvalidCharacters)
            {
                cleanedCommandKey = cleanedCommandKey.Replace(invalidCharacter, "-");
            }

            return cleanedCommandKey;
        }

        private static readonly List<string> InvalidCharacters =
            new List<string>
            {
                "/",
                "\\",
                "*",
                ":",
                "&",
                "%",
                "$"
            };
    }
}
