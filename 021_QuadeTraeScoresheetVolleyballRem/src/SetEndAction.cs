using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Set end action message.
/// </summary>
[DataContract]
public sealed class SetEndAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(SetEndAction);

    /// <summary>
    /// Type of the set end.
    /// Required when <see cref="IsConfirmed"/> is true.
    /// </summary>
    [JsonProperty("endType", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public SetEndType? EndType { get; set; }

    /// <summary>
    /// Set end time and date.
    /// Required when <see cref="IsConfirmed"/> is true.
    /// </summary>
    [JsonProperty("endTime", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? EndTime { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
