/*
 * Composite identifier with a mandatory LiveStatsId and optional external ids, built through the
 * static factories. Comparing two Id values uses record equality over all four members. Comparing
 * an Id with a long, through the operators or Equals(long), looks only at LiveStatsId. So two Ids
 * can differ while each equals the same number.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed record Id : IEquatable<Id>, IEquatable<long>
{
    [DataMember(Name = "liveStatsId")]
    public long LiveStatsId { get; set; }

    [DataMember(Name = "quadeTraId")]
    public long? QuadeTraId { get; init; }

    [DataMember(Name = "statsEngineId")]
    public long? StatsEngineId { get; init; }

    [DataMember(Name = "statsEngineExternalId")]
    public string? StatsEngineExternalId { get; init; }   

    /// <summary>
    /// Zero marks an id not yet assigned. Empty() and new Id() both return true here.
    /// </summary>
    public bool IsNew() => LiveStatsId == 0;

    /// <summary>
    /// True only when no external id is set; LiveStatsId plays no part. For example,
    /// WithLiveStats(5) is manual, while WithQuadeTra(5, 7) is not.
    /// </summary>
    public bool IsManual() =>
        QuadeTraId == null &&
        StatsEngineId == null &&
        StatsEngineExternalId == null;

    public static Id Empty() => new() { LiveStatsId = 0 };

    public static Id All(long liveStatsId,
        long quadeTraId,
        long statsEngineId,
        string external) => new()
    {
        LiveStatsId = liveStatsId,
        QuadeTraId = quadeTraId,
        StatsEngineId = statsEngineId,
        StatsEngineExternalId = external
    };

    public static Id WithLiveStats(long id) => new()
    {
        LiveStatsId = id
    };

    public static Id WithQuadeTra(long liveStatsId, long quadeTraId) => new()
    {
        LiveStatsId = liveStatsId,
        QuadeTraId = quadeTraId
    };

    public static Id WithStatsEngine(long liveStatsId, long statsEngineId) => new()
    {
        LiveStatsId = liveStatsId,
        StatsEngineId = statsEngineId
    };

    public static Id WithStatsEngine(long liveStatsId,
        long statsEngineId,
        string statsEngineExternalId) => new()
    {
        LiveStatsId = liveStatsId,
        StatsEngineId = statsEngineId,
        StatsEngineExternalId = statsEngineExternalId
    };

    /// <summary>
    /// Compares only LiveStatsId. Two nulls are equal, and exactly one null is unequal. For
    /// example, WithQuadeTra(5, 7) == 5L is true.
    /// </summary>
    public static bool operator ==(Id? obj1, long? obj2) =>
        ((obj1 is null) && (obj2 is null)) ||
        (obj1 is not null) && (obj2 is not null) && (obj1.LiveStatsId == obj2.Value);
  
    /// <summary>
    /// Negation of == written out case by case, so for any pair of inputs exactly one of the two
    /// operators returns true.
    /// </summary>
    public static bool operator !=(Id? obj1, long? obj2) =>
        ((obj1 is null) && (obj2 is not null)) ||
        (obj1 is not null) && (obj2 is null) ||
        (obj1 is not null) && (obj2 is not null) && (obj1.LiveStatsId != obj2.Value);
    
    /// <summary>
    /// Mirror of the operator above for a long on the left, with the same null rules.
    /// </summary>
    public static bool operator ==(long? obj1, Id? obj2) =>
        ((obj1 is null) && (obj2 is null)) ||
        ((obj1 is not null) && (obj2 is not null) && obj1.Value == obj2?.LiveStatsId);
    
    public static bool operator !=(long? obj1, Id? obj2) =>
        ((obj1 is null) && (obj2 is not null)) ||
        (obj1 is not null) && (obj2 is null) ||
        (obj1 is not null) && (obj2 is not null) && (obj1.Value != obj2.LiveStatsId);
    
    /// <summary>
    /// Ignores QuadeTraId and both StatsEngine fields.
    /// </summary>
    public bool Equals(long other) => LiveStatsId == other;
}
