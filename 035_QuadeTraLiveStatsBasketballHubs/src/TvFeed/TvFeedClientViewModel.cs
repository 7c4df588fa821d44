/*
 * Describes one connected TV feed client for hub messages: its remote endpoint, subscribed message
 * types and connection time in local and UTC forms. Every member is required, and the serialized
 * name subscribedMessageTypes differs from the property name.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.TvFeed
{
    using Newtonsoft.Json;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TvFeedClientViewModel
    {
        [DataMember(IsRequired = true, Name = "remoteIp")]
        public string RemoteIp { get; set; }

        [DataMember(IsRequired = true, Name = "remotePort")]
        public int RemotePort { get; set; }

        [DataMember(IsRequired = true, Name = "subscribedMessageTypes")]
        public string[] SubscribedMessagesTypes { get; set; }

        [DataMember(IsRequired = true, Name = "dateTimeConnected")]
        public DateTime DateTimeConnected { get; set; }

        [DataMember(IsRequired = true, Name = "dateTimeUtcConnected")]
        public DateTime DateTimeUtcConnected { get; set; }
    }
}
