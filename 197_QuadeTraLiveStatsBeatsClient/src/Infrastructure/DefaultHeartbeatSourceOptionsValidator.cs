using System;

namespace QuadeTra.LiveStats.Beats.Client.Infrastructure
{
    /// <summary>
    /// Default implementation of <see cref="HeartbeatSourceOptionsValidator"/>.
    /// </summary>
    public class DefaultHeartbeatSourceOptionsValidator : HeartbeatSourceOptionsValidator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultHeartbeatSourceOptionsValidator"/> class.
        /// </summary>
        public DefaultHeartbeatSourceOptionsValidator()
            : base(
                new TimeSpanInterval(TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1)),
                new TimeSpanInterval(TimeSpan.FromSeconds(2), TimeSpan.FromMinutes(2)),
                new TimeSpanInterval(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5)))
        {
        }
    }
}
