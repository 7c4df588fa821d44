/*
 * Base for messages carrying a required messageId, so deserialization fails when it is absent;
 * ToString appends the id, e.g. "ack, MessageId: 5".
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[DataContract]
[DebuggerDisplay("Type: {" + nameof(Type) + "}, MessageId: {" + nameof(MessageId) + "}")]
public class IdMessageBase : MessageBase
{
    [DataMember(Name = "messageId", IsRequired = true)]
    public int MessageId { get; set; }

    public override string ToString()
    {
        return $"{base.ToString()}, {nameof(MessageId)}: " + MessageId;
    }
}
