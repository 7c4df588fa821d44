using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Serve action message.
/// </summary>
[DataContract]
public sealed class ServeAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(ServeAction);

    /// <summary>
    /// Team.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("team", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team Team { get; set; }

    /// <summary>
    /// Server player identifier.
    /// </summary>
    [JsonProperty("playerId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public long? PlayerId { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
