using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Challenge message for a set. Outcome and PointOutcome are nullable and left out of the JSON
/// while unset, so an unconfirmed challenge can be sent before its result is known. Requestor and
/// IsConfirmed must always be present, and Reason must be given in code but may be null on the
/// wire.
/// </summary>
[DataContract]
public sealed class ChallengeAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(ChallengeAction);

    /// <summary>
    /// Requestor (either home or away).
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("requestor", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required ChallengeRequestor Requestor { get; set; }
    
    /// <summary>
    /// Challenge reason.
    /// </summary>
    [JsonProperty("reason", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public required string? Reason { get; set; }

    /// <summary>
    /// Challenge outcome.
    /// Required when <see cref="IsConfirmed"/> is true.
    /// </summary>
    [JsonProperty("outcome", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public ChallengeOutcome? Outcome { get; set; }

    /// <summary>
    /// Point outcome.
    /// Only present if Outcome is Successful.
    /// </summary>
    [JsonProperty("pointOutcome", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public ChallengePointOutcome? PointOutcome { get; set; }
    
    /// <summary>
    /// True when the action has been confirmed otherwise false.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
