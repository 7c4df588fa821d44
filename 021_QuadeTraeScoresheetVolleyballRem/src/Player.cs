using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Player lineup information.
/// </summary>
[DataContract]
public sealed class Player
{
    /// <summary>
    /// Player id (aka. Squad Number).
    /// </summary>
    [JsonProperty("id", Required = Required.Always)]
    public required long Id { get; set; }

    /// <summary>
    /// Player's roles.
    /// </summary>
    [Required]
    [JsonProperty("roles", Required = Required.Always, ItemConverterType = typeof(StringEnumConverter))]
    public required PlayerRole[] Roles { get; set; }

    /// <summary>
    /// Court position occupied by the player.
    /// </summary>
    [JsonProperty("courtPosition", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public PlayerCourtPosition? CourtPosition { get; set; }
}
