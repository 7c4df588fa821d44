using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Match end action message.
/// </summary>
[DataContract]
public sealed class MatchEndAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(MatchEndAction);

    /// <summary>
    /// Match end time and date.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("endTime", Required = Required.Always)]
    public required DateTime EndTime { get; set; }

    /// <summary>
    /// The outcome description of the match end. 
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("endOutcome", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required MatchEndOutcome EndOutcome { get; set; }
    
    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
