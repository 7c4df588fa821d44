/*
 * Wraps a single message under the "message" member for serialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[DataContract]
internal sealed class MessageEnvelope 
{
    [DataMember(Name = "message")] 
    public MessageBase Message { get; set; }
}
