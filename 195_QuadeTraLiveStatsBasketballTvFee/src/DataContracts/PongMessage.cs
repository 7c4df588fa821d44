/*
 * Pong message carrying a timestamp string. The class is sealed, so it cannot be subclassed.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [MessageType("pong")]
    [DataContract]
    public sealed class PongMessage : MessageBase
    {
        [DataMember(Name = "timestamp")]
        public string Timestamp { get; set; }
    }
}
