/*
 * Data contract describing one connected TV feed client: the remote endpoint, the subscribed
 * message types, and the connection time in both local and UTC form. All members are required.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed
{
    [DataContract]
    // ReSharper disable once InconsistentNaming
    public class TvFeedClientViewModel
    {
        [DataMember(IsRequired = true, Name = "remoteIp")]
        public string RemoteIp { get; set; }

        [DataMember(IsRequired = true, Name = "remotePort")]
        public int RemotePort { get; set; }

        /// <summary>
        /// The property is named SubscribedMessagesTypes, while the wire name is
        /// "subscribedMessageTypes".
        /// </summary>
        [DataMember(IsRequired = true, Name = "subscribedMessageTypes")]
        public string[] SubscribedMessagesTypes { get; set; }

        [DataMember(IsRequired = true, Name = "dateTimeConnected")]
        public DateTime DateTimeConnected { get; set; }

        [DataMember(IsRequired = true, Name = "dateTimeUtcConnected")]
        public DateTime DateTimeUtcConnected { get; set; }
    }
}
