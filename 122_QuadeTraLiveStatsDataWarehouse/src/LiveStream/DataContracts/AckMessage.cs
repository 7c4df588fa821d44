/*
 * Acknowledgement message whose type is fixed to "ack"; the Type setter ignores assignments, and
 * AckType defaults to empty rather than null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[DataContract]
internal sealed class AckMessage : MessageBase 
{
    public override string Type { get => "ack"; set { } }

    [DataMember(Name = "acktype")] 
    public string AckType { get; set; }

    [DataMember(Name = "messageId")] 
    public int MessageId { get; set; }

    [DataMember(Name = "actionNumber")] 
    public int ActionNumber { get; set; }

    public AckMessage()
    {
        AckType = string.Empty;
    }
}
