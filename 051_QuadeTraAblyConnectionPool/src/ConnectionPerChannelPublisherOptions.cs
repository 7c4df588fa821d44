/*
 * Settings for the per-channel publisher. The key, client id and ack threshold go to each realtime
 * client and its ack monitor, and the check period drives the scale-down timer.
 */
using System;
using System.Threading.Channels;

namespace QuadeTra.Ably.ConnectionPool
{
    public class ConnectionPerChannelPublisherOptions
    {
        public string Key { get; set; }
        public TimeSpan ShutdownAfter { get; set; }
        public TimeSpan IdleCheckLoopPeriod { get; set; }
        /// <summary>
        /// Defaults to 150 and is passed to every AblyAckQueueGuardian created.
        /// </summary>
        public uint AckMessagesThreshold { get; set; } = 150;
        public bool RetryEnabled { get; set; }
        public string ClientId { get; set; }
        public ChannelWriter<ConnectionStateChangedInfo> ConnectionStateChangedNotificationChannel { get; set; }
    }
}
