using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Match score action message.
/// </summary>
[DataContract]
public sealed class MatchScoreAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(MatchScoreAction);

    /// <summary>
    /// The score of the match, i.e., current number of won sets per team.
    /// </summary>
    [Required]
    [JsonProperty("scoreInSets", Required = Required.Always)]
    public required Score ScoreInSets { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
