/*
 * Composite identifier that links an entity's LiveStats id with optional ids from other systems.
 * The factory methods decide which ids are present, IsNew and IsManual read that state, and the
 * mixed operators let an Id be compared directly with a long. Only LiveStatsId can change after
 * construction; the other three are init-only.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

[DataContract]
public sealed record Id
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
    /// A LiveStatsId of 0 marks an entity not yet given one, so Id.Empty() and WithLiveStats(0)
    /// both return true.
    /// </summary>
    public bool IsNew()
    {
        return LiveStatsId == 0;
    }
    
    /// <summary>
    /// True when none of the three external ids is set, whatever the LiveStatsId is, so Empty() and
    /// WithLiveStats(42) are both manual.
    /// </summary>
    public bool IsManual()
    {
        return QuadeTraId is null && StatsEngineId is null && StatsEngineExternalId is null;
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
    /// Compares only LiveStatsId, unlike the record's own Id == Id, which matches all four
    /// properties. For example, WithLiveStats(7) == 7L is true even though WithQuadeTra(7, 3) !=
    /// WithLiveStats(7). A null Id compared with a null long is true, and compared with 7 is false.
    /// </summary>
    public static bool operator ==(Id? obj1, long? obj2)
    {
        return obj1?.LiveStatsId == obj2;
    }
    
    public static bool operator !=(Id? obj1, long? obj2)
    {
        return obj1?.LiveStatsId != obj2;
    }
    
    public static bool operator ==(long? obj1, Id? obj2)
    {
        return obj1 == obj2?.LiveStatsId;
    }
    
    public static bool operator !=(long? obj1, Id? obj2)
    {
        return obj1 != obj2?.LiveStatsId;
    }
}
