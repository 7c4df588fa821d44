using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Sanction action message.
/// </summary>
[DataContract]
public sealed class SanctionAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(SanctionAction);

    /// <summary>
    /// Team which committed the offence.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("team", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team Team { get; set; }

    /// <summary>
    /// Receiver player identifier.
    /// </summary>
    [JsonProperty("playerId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public long? PlayerId { get; set; }

    /// <summary>
    /// Type of sanction.
    /// </summary>
    [JsonProperty("sanctionType", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public SanctionType? SanctionType { get; set; }

    /// <summary>
    /// Original action id, before which the sanction was recorded. If not specified then sanction was recorded in-place.
    /// </summary>
    [JsonProperty("insertBeforeActionId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? InsertBeforeActionId { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
