using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InVenueFeed.DataContracts
{
    /// <summary>
    /// Base class of the in-venue feed messages. The serializer sets <see cref="Type"/> from the
    /// message class's MessageType attribute before writing.
    /// </summary>
    [DataContract]
    public class MessageBase
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }
    }
}
