/*
 * Identity record holding LiveStatsId plus optional QuadeTraId, StatsEngineId and
 * StatsEngineExternalId, serialized under data-contract names. Each factory fills one combination
 * and leaves the rest null. IsNew treats LiveStatsId 0 as new. Operators against long? and
 * Equals(long) look only at LiveStatsId, while the record's own Id-to-Id equality compares every
 * member.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public sealed record Id : IEquatable<long>
{
    /// <summary>
    /// Unlike the init-only ids, LiveStatsId has a setter, so it can be changed after the record is
    /// created.
    /// </summary>
    [DataMember(Name = "liveStatsId")]
    public long LiveStatsId { get; set; }

    [DataMember(Name = "quadeTraId")]
    public long? QuadeTraId { get; init; }

    [DataMember(Name = "statsEngineId")]
    public long? StatsEngineId { get; init; }

    [DataMember(Name = "statsEngineExternalId")]
    public string? StatsEngineExternalId { get; init; }

    public bool IsNew()
    {
        return LiveStatsId == 0;
    }

    /// <summary>
    /// True only when all three optional ids are unset; LiveStatsId is not checked.
    /// </summary>
    public bool IsManual()
    {
        return !QuadeTraId.HasValue && !StatsEngineId.HasValue && StatsEngineExternalId == null;
    }

    public static Id Empty()
    {
        return new Id
        {
            LiveStatsId = 0,
            QuadeTraId = null,
            StatsEngineId = null,
            StatsEngineExternalId = null
        };
    }

    public static Id All(long liveStatsId, long quadeTraId, long statsEngineId, string external)
    {
        return new Id
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = quadeTraId,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = external
        };
    }

    public static Id WithLiveStats(long id)
    {
        return new Id
        {
            LiveStatsId = id,
            QuadeTraId = null,
            StatsEngineId = null,
            StatsEngineExternalId = null
        };
    }

    public static Id WithQuadeTra(long liveStatsId, long quadeTraId)
    {
        return new Id
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = quadeTraId,
            StatsEngineId = null,
            StatsEngineExternalId = null
        };
    }

    public static Id WithStatsEngine(long liveStatsId, long statsEngineId)
    {
        return new Id
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = null,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = null
        };
    }

    public static Id WithStatsEngine(long liveStatsId, long statsEngineId, string statsEngineExternalId)
    {
        return new Id
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = null,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = statsEngineExternalId
        };
    }

    /// <summary>
    /// Compares only LiveStatsId, and a null Id equals only a null long. For example,
    /// WithLiveStats(5) == 5L and WithQuadeTra(5, 9) == 5L are both true.
    /// </summary>
    public static bool operator ==(Id? obj1, long? obj2)
    {
        if (obj1 is null)
        {
            return !obj2.HasValue;
        }

        return obj1.LiveStatsId == obj2;
    }

    public static bool operator !=(Id? obj1, long? obj2)
    {
        if (obj1 is null)
        {
            return obj2.HasValue;
        }

        return obj1.LiveStatsId != obj2;
    }

    /// <summary>
    /// Mirror overloads: a null Id lifts to a null LiveStatsId, so a null long equals a null Id.
    /// </summary>
    public static bool operator ==(long? obj1, Id? obj2)
    {
        return obj1 == obj2?.LiveStatsId;
    }

    public static bool operator !=(long? obj1, Id? obj2)
    {
        return obj1 != obj2?.LiveStatsId;
    }

    public bool Equals(long other)
    {
        return LiveStatsId == other;
    }
}
