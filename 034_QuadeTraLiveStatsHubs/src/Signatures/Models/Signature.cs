/*
 * Serializable hub signature. All three members are required on the wire, though Data may be null,
 * as it is for an absent signature.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Signatures.Models;

[DataContract]
public sealed record Signature
{
	[DataMember(Name = "status", IsRequired = true)]
	public required SignatureStatus Status { get; set; }

	[DataMember(Name = "data", IsRequired = true)]
	public required string? Data { get; set; }

	[DataMember(Name = "id", IsRequired = true)]
	public required SignatureId Id { get; set; }
}
