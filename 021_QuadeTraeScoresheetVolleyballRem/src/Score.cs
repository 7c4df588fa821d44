using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Scores.
/// </summary>
[DataContract]
public sealed class Score
{
    /// <summary>
    /// Home team score.
    /// </summary>
    [JsonProperty("home", Required = Required.Always)]
    public required int Home { get; set; }
    
    /// <summary>
    /// Away team score.
    /// </summary>
    [JsonProperty("away", Required = Required.Always)]
    public required int Away { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
