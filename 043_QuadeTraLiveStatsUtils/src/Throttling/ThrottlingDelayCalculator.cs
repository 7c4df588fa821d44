/*
 * Turns a counter guarded by a lock into a delay: callers Increment and Reset it, and GetDelay
 * returns the delay of the highest threshold not above the counter, or the default delay when no
 * threshold is.
 */
using System;
using System.Linq;

namespace QuadeTra.LiveStats.Utils.Throttling
{
    public class ThrottlingDelayCalculator
    {
        private int counter;
        private readonly object lockObject;
        private readonly TimeSpan defaultDelay;
        private readonly DelayConfiguration[] delayConfigs;

        internal ThrottlingDelayCalculator(ThrottlingDelayCalculatorConfiguration calculatorConfiguration)
        {
            if (calculatorConfiguration == null)
            {
                throw new ArgumentException("Configuration can not be null", nameof(calculatorConfiguration));
            }

            lockObject = new object();
            counter = 0;
            defaultDelay = calculatorConfiguration.DefaultDelay;
            // Sorted highest threshold first, so the first match in GetDelay is the nearest one
            // below the counter; e.g. thresholds 13, 9, 1 and 0 with counter 10 pick 9.
            delayConfigs = calculatorConfiguration.DelayConfigs.OrderByDescending(c => c.FromCounter).ToArray();
        }

        public TimeSpan GetDelay()
        {
            lock (lockObject)
            {
                var calculatedDelay = delayConfigs.FirstOrDefault(i => i.FromCounter <= counter)?.Delay ?? defaultDelay;

                return calculatedDelay;
            }
        }

        public void Increment()
        {
            lock (lockObject)
            {
                counter += 1;
            }
        }

        public void Reset()
        {
            lock (lockObject)
            {
                counter = 0;
            }
        }
    }
}
