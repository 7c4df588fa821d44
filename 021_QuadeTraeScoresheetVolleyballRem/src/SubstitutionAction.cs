using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// The DTO containing information of a substitution action in a set.
/// </summary>
[DataContract]
public sealed class SubstitutionAction : SetAction
{
    /// <summary>
    /// The action type.
    /// </summary>
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => "SubstitutionAction";

    /// <summary>
    /// The Id of linked action.
    /// </summary>
    [JsonProperty("linkedActionId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? LinkedActionId { get; set; }

    /// <summary>
    /// The team involved in the action.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("team", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team Team { get; set; }

    /// <summary>
    /// The out player Id.
    /// </summary>
    [JsonProperty("playerOutId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public long? PlayerOutId { get; set; }

    /// <summary>
    /// The in player Id.
    /// </summary>
    [JsonProperty("playerInId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public long? PlayerInId { get; set; }

    /// <summary>
    /// The substitution type.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("substitutionType", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required SubstitutionType SubstitutionType { get; set; }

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
