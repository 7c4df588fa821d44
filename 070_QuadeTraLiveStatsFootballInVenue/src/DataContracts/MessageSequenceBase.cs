using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts
{
    /// <summary>
    /// A feed message that takes a place in the game's message sequence; MessageSequenceLog numbers
    /// it from 1 when it is registered.
    /// </summary>
    [DataContract]
    public abstract class MessageSequenceBase : MessageBase
    {
        [DataMember(Name = "messageId")]
        public int MessageId { get; set; }
    }
}
