/*
 * Serializable storage state for one fixture under camelCase contract names; fixtureId and status
 * are required, message is optional.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ReportingStorage.Models;

[DataContract]
public sealed class ReportStorageState
{
	[DataMember(IsRequired = true, Name = "fixtureId")]
	public required string FixtureId { get; set; }

	[DataMember(IsRequired = true, Name = "status")]
	public ReportStorageStatus Status { get; set; }

	[DataMember(IsRequired = false, Name = "message")]
	public string? Message { get; set; }
}
