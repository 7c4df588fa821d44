/*
 * Pairs a counter threshold with the delay to use once a throttling counter reaches it; the
 * threshold must be zero or more, while the delay is taken as given.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Throttling
{
    public class DelayConfiguration
    {
        public int FromCounter { get; }
        public TimeSpan Delay { get; }

        public DelayConfiguration(int fromCounter, TimeSpan delay)
        {
            if (fromCounter < 0)
            {
                throw new ArgumentException($"From can not be less than zero. Value [{fromCounter}]", nameof(fromCounter));
            }
            FromCounter = fromCounter;
            Delay = delay;
        }
    }
}
