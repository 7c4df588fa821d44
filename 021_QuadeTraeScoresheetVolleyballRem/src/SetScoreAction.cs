using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Set score action message.
/// </summary>
[DataContract]
public sealed class SetScoreAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(SetScoreAction);

    /// <summary>
    /// The score of the set, i.e., current number of points scored per team.
    /// </summary>
    [Required]
    [JsonProperty("scoreInPoints", Required = Required.Always)]
    public required Score ScoreInPoints { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
