/*
 * Per-player faceoff counts, each required in initializers but nullable; nothing here checks that
 * won plus lost equals the total faceoffs.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

[DataContract]
public sealed record PlayerFaceoffsStatisticsDto
{
    [DataMember(Name = "faceoffs")]
    [JsonPropertyName("faceoffs")]
    public required int? Faceoffs { get; init; }
    
    [DataMember(Name = "faceoffsWon")]
    [JsonPropertyName("faceoffsWon")]
    public required int? FaceoffsWon { get; init; }
    
    [DataMember(Name = "faceoffsLost")]
    [JsonPropertyName("faceoffsLost")]
    public required int? FaceoffsLost { get; init; }
}
