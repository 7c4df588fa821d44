/*
 * Holds the set of identifiers one domain object can carry: a required numeric LiveStats id plus
 * optional identifiers from other sources, serialised under fixed data-contract names. Static
 * factories build each allowed combination and leave the unused identifiers null, and IsNew and
 * IsManual classify an instance by which parts are set. The custom operators compare an Id with a
 * nullable long using only LiveStatsId, while the record's own value equality between two Ids
 * still compares all four parts.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

using System;
using System.Runtime.Serialization;

[DataContract]
public sealed record Id : IEquatable<long>
{
    /// <summary>
    /// Unlike the other three parts, this field has a public setter and can change after
    /// construction, which also changes the record's value equality and hash code.
    /// </summary>
    private long liveStatsId;

    private readonly long? quadeTraId;

    private readonly long? statsEngineId;

    private readonly string statsEngineExternalId;

    [DataMember(Name = "liveStatsId")]
    public long LiveStatsId
    {
        get => this.liveStatsId;
        set => this.liveStatsId = value;
    }

    [DataMember(Name = "quadeTraId")]
    public long? QuadeTraId { get => this.quadeTraId; init => this.quadeTraId = value; }

    [DataMember(Name = "statsEngineId")]
    public long? StatsEngineId { get => this.statsEngineId; init => this.statsEngineId = value; }

    [DataMember(Name = "statsEngineExternalId")]
    public string StatsEngineExternalId { get => this.statsEngineExternalId; init => this.statsEngineExternalId = value; }

    /// <summary>
    /// Zero marks an id not yet assigned; for example Empty() and WithLiveStats(0) both report
    /// true.
    /// </summary>
    public bool IsNew() => this.LiveStatsId == 0L;

    /// <summary>
    /// Depends only on the external identifiers, not on LiveStatsId: Empty() and WithLiveStats(7)
    /// are manual, WithQuadeTra(7, 3) is not.
    /// </summary>
    public bool IsManual() => !this.QuadeTraId.HasValue && !this.StatsEngineId.HasValue && this.StatsEngineExternalId == null;

    public static Id Empty() => new()
    {
        LiveStatsId = 0,
        QuadeTraId = null,
        StatsEngineId = null,
        StatsEngineExternalId = null,
    };

    public static Id All(long liveStatsId, long quadeTraId, long statsEngineId, string external) => new()
    {
        LiveStatsId = liveStatsId,
        QuadeTraId = quadeTraId,
        StatsEngineId = statsEngineId,
        StatsEngineExternalId = external,
    };

    public static Id WithLiveStats(long id) => new()
    {
        LiveStatsId = id,
        QuadeTraId = null,
        StatsEngineId = null,
        StatsEngineExternalId = null,
    };

    public static Id WithQuadeTra(long liveStatsId, long quadeTraId) => new()
    {
        LiveStatsId = liveStatsId,
        QuadeTraId = quadeTraId,
        StatsEngineId = null,
        StatsEngineExternalId = null,
    };

    public static Id WithStatsEngine(long liveStatsId, long statsEngineId) => new()
    {
        LiveStatsId = liveStatsId,
        QuadeTraId = null,
        StatsEngineId = statsEngineId,
        StatsEngineExternalId = null,
    };

    public static Id WithStatsEngine(long liveStatsId, long statsEngineId, string statsEngineExternalId) => new()
    {
        LiveStatsId = liveStatsId,
        QuadeTraId = null,
        StatsEngineId = statsEngineId,
        StatsEngineExternalId = statsEngineExternalId,
    };

    /// <summary>
    /// A null Id equals only a null number; otherwise the lifted comparison never matches a null
    /// number, so WithLiveStats(5) == 5 is true and WithLiveStats(5) == (long?)null is false.
    /// </summary>
    public static bool operator ==(Id obj1, long? obj2)
    {
        if (obj1 is null)
        {
            return obj2 is null;
        }

        return obj1.LiveStatsId == obj2;
    }

    public static bool operator !=(Id obj1, long? obj2)
    {
        if (obj1 is null)
        {
            return obj2 is not null;
        }

        return obj1.LiveStatsId != obj2;
    }

    /// <summary>
    /// Mirrors the Id-first operators: a null Id gives a null LiveStatsId, which matches only a
    /// null number.
    /// </summary>
    public static bool operator ==(long? obj1, Id obj2) => obj1 == obj2?.LiveStatsId;

    public static bool operator !=(long? obj1, Id obj2) => obj1 != obj2?.LiveStatsId;

    public bool Equals(long other) => this.LiveStatsId == other;
}
