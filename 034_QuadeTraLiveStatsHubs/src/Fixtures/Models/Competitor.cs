/*
 * Wire model for a competitor. Id must be set and serialized, and Name may be absent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Fixtures.Models;

[DataContract]
public sealed class Competitor
{
    [DataMember(IsRequired = true, Name = "id")]
    public required long Id { get; init; }

    [DataMember(Name = "name")]
    public string? Name { get; init; }
}
