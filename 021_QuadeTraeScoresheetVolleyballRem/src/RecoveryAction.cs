using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Recovery action message.
/// </summary>
[DataContract]
public sealed class RecoveryAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(RecoveryAction);

    /// <summary>
    /// Injured team.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("team", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team Team { get; set; }

    /// <summary>
    /// Injured player identifier.
    /// </summary>
    [JsonProperty("playerId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public int? PlayerId { get; set; }

    /// <summary>
    /// Original identifier of <see cref="InjuryAction"/>.
    /// </summary>
    [JsonProperty("injuryActionId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? InjuryActionId { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
