using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Replay decision within a set. It uses ReplayPointOutcome and not PointOutcome, so its values can
/// differ from those of protests. When that outcome is null it is omitted from the JSON.
/// </summary>
[DataContract]
public sealed class ReplayAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(ReplayAction);
    
    /// <summary>
    /// The referee overrides the point by revoking the point and serving team for the key.
    /// Null if decline by user.
    /// </summary>
    [JsonProperty("pointOutcome", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public ReplayPointOutcome? PointOutcome { get; set; }
    
    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
