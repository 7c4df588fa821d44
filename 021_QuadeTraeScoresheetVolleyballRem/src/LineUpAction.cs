using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Lineup action message.
/// </summary>
[DataContract]
public sealed class LineUpAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(LineUpAction);

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }

    /// <summary>
    /// Home team players.
    /// </summary>
    [Required]
    [JsonProperty("homePlayers", Required = Required.Always)]
    public required Player[] HomePlayers { get; set; } = [];

    /// <summary>
    /// Away team players.
    /// </summary>
    [Required]
    [JsonProperty("awayPlayers", Required = Required.Always)]
    public required Player[] AwayPlayers { get; set; } = [];
}
