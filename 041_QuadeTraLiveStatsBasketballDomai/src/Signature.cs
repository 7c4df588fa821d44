/*
 * Pairs one signature type with its status. Both members are required, and the record compares by
 * value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed record Signature
{
    [DataMember(IsRequired = true, Name = "type")]
    public required SignatureType Type { get; set; }

    [DataMember(IsRequired = true, Name = "status")]
    public required SignatureStatus Status { get; set; }
}
