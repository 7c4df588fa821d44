using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Set start action message.
/// </summary>
[DataContract]
public sealed class SetStartAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(SetStartAction);

    /// <summary>
    /// Set start time and date.
    /// Required when <see cref="IsConfirmed"/> is true.
    /// </summary>
    [JsonProperty("startTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? StartTime { get; set; }

    /// <summary>
    /// Indicates whether the set type is a golden set.
    /// </summary>
    [JsonProperty("isGoldenSet", Required = Required.Always)]
    public required bool IsGoldenSet { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
