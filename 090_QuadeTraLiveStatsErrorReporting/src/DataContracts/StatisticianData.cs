/*
 * Identity and role of one statistician attached to a fixture, serialized within the
 * statisticianDetails list; every field is required but nullable.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ErrorReporting.DataContracts;

[DataContract]
public sealed class StatisticianData
{
    [DataMember(Name = "identification")]
    public required string? Identification { get; set; }

    [DataMember(Name = "role")]
    public required string? Role { get; set; }

    [DataMember(Name = "name")]
    public required string? Name { get; set; }

    [DataMember(Name = "surname")]
    public required string? Surname { get; set; }
}
