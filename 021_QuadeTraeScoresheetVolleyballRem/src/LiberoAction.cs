using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Libero action message.
/// </summary>
[DataContract]
public sealed class LiberoAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(LiberoAction);

    /// <summary>
    /// Team.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("team", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team Team { get; set; }

    /// <summary>
    /// Player whose status is changing.
    /// </summary>
    [JsonProperty("playerId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public int? PlayerId { get; set; }

    /// <summary>
    /// Type of action applied to the player.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("liberoActionType", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public LiberoType LiberoType { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
