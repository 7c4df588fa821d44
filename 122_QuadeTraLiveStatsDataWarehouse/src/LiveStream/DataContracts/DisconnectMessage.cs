/*
 * Disconnect message with fixed type "disconnect", carrying a stop reason and a description
 * serialized under its property name; ToString appends the reason but not the description.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[DataContract]
internal sealed class DisconnectMessage : MessageBase 
{
    public override string Type { get => "disconnect"; set { } }

    [DataMember(Name = "reason")] 
    public LiveStreamStopReason Reason { get; set; }

    [DataMember] 
    public string Description { get; set; }

    public DisconnectMessage()
    {
        Description = string.Empty;
    }

    public override string ToString()
    {
        return $"{base.ToString()}, reason:{Reason}";
    }
}
