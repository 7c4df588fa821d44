/*
 * Error message with fixed type "error", whose error text defaults to empty instead of null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[DataContract]
internal sealed class ErrorMessage : MessageBase 
{
    public override string Type { get => "error"; set { } }
    [DataMember(Name = "error")] public string Error { get; set; }

    public ErrorMessage()
    {
        Error = string.Empty;
    }
}
