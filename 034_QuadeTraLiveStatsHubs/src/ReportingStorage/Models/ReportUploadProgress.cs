/*
 * Serializable upload progress for one fixture under camelCase contract names. All four members
 * are required, with the sizes as long and the percentage as int.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ReportingStorage.Models;

[DataContract]
public sealed class ReportUploadProgress
{
	[DataMember(IsRequired = true, Name = "fixtureId")]
	public required string FixtureId { get; set; }

	[DataMember(IsRequired = true, Name = "totalSize")]
	public long TotalSize { get; set; }

	[DataMember(IsRequired = true, Name = "uploadedSize")]
	public long UploadedSize { get; set; }

	[DataMember(IsRequired = true, Name = "uploadedPercentage")]
	public int UploadedPercentage { get; set; }
}
