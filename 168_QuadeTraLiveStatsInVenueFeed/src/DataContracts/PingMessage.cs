using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.InVenueFeed.DataContracts
{
    /// <summary>
    /// "ping" keep-alive message sent by the ping behaviour on an idle client.
    /// </summary>
    [DataContract]
    [MessageType("ping")]
    public sealed class PingMessage : MessageBase
    {
        [DataMember(Name = "timestamp")]
        public DateTime Timestamp { get; set; }
    }
}
