using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// The DTO containing information of a time-out action in a set.
/// </summary>
[DataContract]
public sealed class TimeOutAction : SetAction
{
    /// <summary>
    /// The action type.
    /// </summary>
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => "TimeOutAction";

    /// <summary>
    /// The team taking the time-out.
    /// </summary>
    [JsonProperty("team", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Team? Team { get; set; }

    /// <summary>
    /// The time-out start time.
    /// </summary>
    [JsonProperty("startTime", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? StartTime { get; set; }

    /// <summary>
    /// The time-out end time.
    /// </summary>
    [JsonProperty("endTime", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? EndTime { get; set; }

    /// <summary>
    /// The time-out type.
    /// </summary>
    [JsonProperty("timeOutType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public TimeOutType? TimeOutType { get; set; }

    /// <summary>
    /// The Id of action before which to insert the current one.
    /// Null means the current action is appended.
    /// </summary>
    [JsonProperty("insertBeforeActionId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? InsertBeforeActionId { get; set; }

    /// <summary>
    /// Flag indicating if the action is confirmed: signed by scorer.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
