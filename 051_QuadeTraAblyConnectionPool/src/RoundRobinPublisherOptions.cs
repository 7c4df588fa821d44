using System;
using System.Threading.Channels;

namespace QuadeTra.Ably.ConnectionPool
{
    public class RoundRobinPublisherOptions
    {
        public string Key { get; set; }

        public TimeSpan ScaledownAfter { get; set; }
        /// <summary>
        /// Width of the throughput window averaged for utilization; defaults to 60 seconds.
        /// </summary>
        public TimeSpan LookbackSpan { get; set; } = TimeSpan.FromSeconds(60);
        public TimeSpan ScalingLoopPeriod { get; set; }

        /// <summary>
        /// The pool is not scaled down while its size equals this value.
        /// </summary>
        public uint MinimumPoolSize { get; set; }

        /// <summary>   Gets an amount of messages sent by a single connection in one second. </summary>
        /// <value> The maximum amount of messages sent per second in a single connection. </value>
        public uint RateLimit { get; set; }

        public uint AckMessagesThreshold { get; set; } = 150;

        /// <summary>   Gets the metric of a trigger to scale up. </summary>
        /// <remarks>   This metric is defined in percentages of <see cref="RateLimit"/> value.</remarks>
        public uint UpscaleThreshold { get; set; }

        /// <summary>   Gets the metric of a trigger to scale down. </summary>
        /// <remarks>   This metric is defined in percentages of <see cref="RateLimit"/> value.</remarks>
        public uint DownscaleThreshold { get; set; }
        public bool RetryEnabled { get; set; }
        public string ClientId { get; set; }
        public ChannelWriter<ConnectionStateChangedInfo> ConnectionStateChangedNotificationChannel { get; set; }

        /// <summary>
        /// Shallow copy: reference members such as the notification channel writer are shared with
        /// the original.
        /// </summary>
        internal RoundRobinPublisherOptions Clone()
        {
            return (RoundRobinPublisherOptions)MemberwiseClone();
        }
    }
}
