/*
 * Describes one connected in-venue feed client for SignalR callers: its remote endpoint, the
 * message types it subscribed to, and when it connected in both local and UTC time. Every member
 * is required and goes out under a camel-case wire name.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.Football.Hubs.InVenueFeed.DataContracts
{
    [DataContract]
    public class InVenueFeedClientViewModel
    {
        [DataMember(IsRequired = true, Name = "remoteIp")]
        public string RemoteIp { get; set; }

        [DataMember(IsRequired = true, Name = "remotePort")]
        public int RemotePort { get; set; }

        [DataMember(IsRequired = true, Name = "subscribedMessageTypes")]
        public MessageType[] SubscribedMessagesTypes { get; set; }

        [DataMember(IsRequired = true, Name = "dateTimeConnected")]
        public DateTime DateTimeConnected { get; set; }

        [DataMember(IsRequired = true, Name = "dateTimeUtcConnected")]
        public DateTime DateTimeUtcConnected { get; set; }
    }
}
