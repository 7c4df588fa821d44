/*
 * Ping message carrying a timestamp string. The class is sealed, so it cannot be subclassed.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [MessageType("ping")]
    [DataContract]
    public sealed class PingMessage : MessageBase
    {
        [DataMember(Name = "timestamp")]
        public string Timestamp { get; set; }
    }
}
