using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Sent outside any set, since it derives from Base and not SetAction. When Reasons is null the
/// "reasons" key is left out entirely.
/// </summary>
[DataContract]
public sealed class ReliabilityMessage : Base
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(ReliabilityMessage);

    /// <summary>
    /// Information about the available reliable and unreliable predefined values for reason fields.
    /// </summary>
    [JsonProperty("reasons", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Reasons? Reasons { get; set; }
}
