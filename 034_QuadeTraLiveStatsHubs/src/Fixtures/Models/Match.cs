/*
 * Wire model for one granted fixture. Id, StreamKey, StartDateUtc and Competitors are required
 * both by DataMember and by the C# required modifier, so initializers must set them. Competition,
 * venue and home competitor may be null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Fixtures.Models;

[DataContract]
public sealed class Match
{
    [DataMember(IsRequired = true, Name = "id")]
    public required long Id { get; init; }

    [DataMember(IsRequired = true, Name = "streamKey")]
    public required string StreamKey { get; init; }

    [DataMember(IsRequired = true, Name = "startDateUtc")]
    public required DateTime StartDateUtc { get; init; }

    [DataMember(Name = "competition")]
    public string? Competition { get; init; }

    [DataMember(Name = "venue")]
    public string? Venue { get; init; }

    [DataMember(Name = "homeCompetitor")]
    public Competitor? HomeCompetitor { get; init; }

    /// <summary>
    /// Required even with no entries, and the mapper supplies an empty array when the source list
    /// is null.
    /// </summary>
    [DataMember(IsRequired = true, Name = "competitors")]
    public required Competitor[] Competitors { get; init; }
}
