/*
 * Serializable signature identifier holding one required type string, compared by value because it
 * is a record.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Signatures.Models;

[DataContract]
public sealed record SignatureId
{
	[DataMember(Name = "type", IsRequired = true)]
	public required string Type { get; set; }
}
