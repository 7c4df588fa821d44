using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Match start action message.
/// </summary>
[DataContract]
public sealed class MatchStartAction : Base
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(MatchStartAction);

    /// <summary>
    /// Match start time and date.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("startTime", Required = Required.Always)]
    public required DateTime StartTime { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
