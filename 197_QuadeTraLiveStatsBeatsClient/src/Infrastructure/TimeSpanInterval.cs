using System;

namespace QuadeTra.LiveStats.Beats.Client.Infrastructure
{
    /// <summary>
    /// Represents an interval of <see cref="TimeSpan"/>.
    /// </summary>
    public class TimeSpanInterval
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSpanInterval"/> class.
        /// </summary>
        /// <param name="min">Lower bound of the interval.</param>
        /// <param name="max">Upper bound of the interval.</param>
        public TimeSpanInterval(TimeSpan min, TimeSpan max)
        {
            // Because zero and negative lower bounds are rejected, any value that passes Contains
            // is positive.
            if (min <= TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException(nameof(min), "Interval includes zero or negative values.");
            }

            // Equal bounds are allowed and give a single valid value.
            if (max < min)
            {
                throw new ArgumentException("Upper bound is less than the lower bound");
            }

            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// Gets interval minimum.
        /// </summary>
        public TimeSpan Min { get; }

        /// <summary>
        /// Gets interval maximum.
        /// </summary>
        public TimeSpan Max { get; }

        /// <summary>
        /// Checks whether the value is within this range including bounds.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <returns><c>true</c> is the value is to this interval.</returns>
        public bool Contains(TimeSpan value) => this.Min <= value && value <= this.Max;
    }
}
