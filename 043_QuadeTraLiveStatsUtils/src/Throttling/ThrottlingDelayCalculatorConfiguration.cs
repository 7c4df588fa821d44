/*
 * Holds the default delay and the threshold list for the calculator, and rejects two entries with
 * the same threshold.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Utils.Throttling
{
    public class ThrottlingDelayCalculatorConfiguration
    {
        internal TimeSpan DefaultDelay { get; }
        internal DelayConfiguration[] DelayConfigs { get; }

        public ThrottlingDelayCalculatorConfiguration(TimeSpan defaultDelay, params DelayConfiguration[] delayConfigs)
        {
            // Compares the distinct count with the length, e.g. thresholds 1, 9 and 9 give 2
            // distinct values against 3 entries and throw.
            if (delayConfigs.Select(c => c.FromCounter).Distinct().Count() < delayConfigs.Length)
            {
                throw new ArgumentException("Intervals contains duplicate values", nameof(delayConfigs));
            }

            DefaultDelay = defaultDelay;
            DelayConfigs = delayConfigs;
        }

        internal static ThrottlingDelayCalculatorConfiguration Default()
        {
            // Counter 0 gives no delay, 1 to 8 give 15 s, 9 to 12 give 30 s, and 13 and up give 60
            // s; the 0 entry matches every non-negative counter, so the 15 s default is not
            // reached.
            var defaultDelayConfig = new ThrottlingDelayCalculatorConfiguration(15.Seconds(),
                new DelayConfiguration(0, TimeSpan.Zero),
                new DelayConfiguration(1, 15.Seconds()),
                new DelayConfiguration(9, 30.Seconds()),
                new DelayConfiguration(13, 60.Seconds()));
            return defaultDelayConfig;
        }
    }
}
