using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// The referee changes an earlier judgement within a set. PointOutcome is shared with ProtestAction
/// and is left out of the JSON when null, which marks a decision declined by the user.
/// </summary>
[DataContract]
public sealed class RefereeMindChangeAction : SetAction
{
    /// <summary>
    /// Fixed discriminator taken from the class name, so renaming the class changes the wire value.
    /// </summary>
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(RefereeMindChangeAction);
    
    /// <summary>
    /// The referee decision to override the original judgement.
    /// Null if decline by user.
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
