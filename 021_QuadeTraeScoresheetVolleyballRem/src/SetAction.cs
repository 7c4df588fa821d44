using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Base for messages tied to one set. SetNumber must be between 1 and 5 and is always written to
/// the JSON.
/// </summary>
[DataContract]
public abstract class SetAction : Base
{
    /// <summary>
    /// The ordinal number that this set should refer to.
    /// </summary>
    [JsonProperty("setNumber", Required = Required.Always)]
    [Range(1, 5)]
    public required int SetNumber { get; set; } = 1;
}
