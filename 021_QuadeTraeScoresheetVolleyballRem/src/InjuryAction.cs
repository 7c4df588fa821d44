using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Injury action message.
/// </summary>
[DataContract]
public sealed class InjuryAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(InjuryAction);

    /// <summary>
    /// Injured player team.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("team", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team Team { get; set; }

    /// <summary>
    /// Injured player identifier.
    /// </summary>
    /// <remarks>
    /// If specified, when set to blank or <c>null</c> it describes that there was no player injury,
    /// e.g., there was coach injury.
    /// </remarks>
    [JsonProperty("playerId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public int? PlayerId { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
