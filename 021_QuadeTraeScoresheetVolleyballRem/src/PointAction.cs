using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Point action message.
/// </summary>
[DataContract]
public sealed class PointAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(PointAction);

    /// <summary>
    /// Linked action id.
    /// </summary>
    [JsonProperty("linkedActionId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? LinkedActionId { get; set; }

    /// <summary>
    /// Team that won the point.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("winnerTeam", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team WinnerTeam { get; set; }
    
    /// <summary>
    /// Indicates the type of point based on the winner's point and the opponent's point.
    /// Required when <see cref="IsConfirmed"/> is true.
    /// </summary>
    [JsonProperty("pointType", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public PointType? PointType { get; set; }
    
    /// <summary>
    /// The reason related when awarding a point.
    /// Required when <see cref="IsConfirmed"/> is true.
    /// </summary>
    [JsonProperty("reason", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public PointReason? Reason { get; set; }

    /// <summary>
    /// Indicates whether the action was confirmed by the scorekeeper.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
