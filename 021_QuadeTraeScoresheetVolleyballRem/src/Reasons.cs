/*
 * Holds two lists of reason strings, reliable and unreliable, which a ReliabilityMessage may carry
 * under its "reasons" key.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

[DataContract]
public sealed class Reasons
{
    /// <summary>
    /// Json.NET rejects the JSON if either array is missing or null.
    /// </summary>
    [Required]
    [JsonProperty("reliable", Required = Required.Always)]
    public required string[] Reliable { get; set; }
    
    [Required]
    [JsonProperty("unreliable", Required = Required.Always)]
    public required string[] Unreliable { get; set; }
}
