/*
 * Returns a fixture's files as a nullable list of FileDto, named files in both DataContract and
 * JSON serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

[DataContract]
public sealed record GetFixtureFilesResponse
{
	[DataMember(Name = "files")]
	[JsonPropertyName("files")]
	public List<FileDto>? Files { get; set; }
}
