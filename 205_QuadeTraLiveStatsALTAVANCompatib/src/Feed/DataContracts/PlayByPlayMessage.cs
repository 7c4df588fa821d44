/*
 * Wraps an array of PlayByPlayAction records, registered as the "playbyplay" message type on top
 * of the shared MessageBase fields.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    [MessageType("playbyplay")]
    public class PlayByPlayMessage : MessageBase
    {
        [DataMember(Name = "actions")]
        public PlayByPlayAction[] Actions { get; set; }
    }
}
