using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Courts state message describes the current serving team on the court.
/// </summary>
[DataContract]
public sealed class CourtStateMessage : Base
{
    /// <exclude />
    [JsonProperty("type", Required = Required.Always)]
    [Required]
    public override object Type => nameof(CourtStateMessage);

    /// <summary>
    /// The current serving team.
    /// </summary>
    [JsonProperty("servingTeam", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team ServingTeam { get; set; }
    
    /// <summary>
    /// Current server player id.
    /// </summary>
    [JsonProperty("servingPlayerId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public long? ServingPlayerId { get; set; }
    
    /// <summary>
    /// The team that is shown on the left of the court from the perspective of the spectator.
    /// </summary>
    [JsonProperty("teamOnLeft", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Team? TeamOnLeft { get; set; }

    /// <summary>
    /// The ordinal number that this set should refer to.
    /// </summary>
    [JsonProperty("setNumber", Required = Required.Always)]
    [Range(1, 5)]
    public required int SetNumber { get; set; } = 1;
}
