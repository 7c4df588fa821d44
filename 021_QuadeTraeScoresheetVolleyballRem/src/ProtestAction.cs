using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Protest by one team within a set. Team and IsConfirmed are always written. PointOutcome is
/// omitted when null, so a declined protest carries no point outcome.
/// </summary>
[DataContract]
public sealed class ProtestAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(ProtestAction);
    
    /// <summary>
    /// Protesting team.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("team", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team Team { get; set; }

    /// <summary>
    /// The protest decision outcome of the referee indicating if the point is awarded.
    /// Null if declined by user.
    /// </summary>
    [JsonProperty("pointOutcome", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public PointOutcome? PointOutcome { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
