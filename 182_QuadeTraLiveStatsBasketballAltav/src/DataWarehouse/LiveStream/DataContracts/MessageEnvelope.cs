/*
 * Wraps a single message under the "message" key, relying on MessageBase's KnownType list to carry
 * any subclass.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    class MessageEnvelope
    {
        [DataMember(Name = "message")]
        public MessageBase Message { get; set; }
    }
}
