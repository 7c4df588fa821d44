/*
 * Holds one entity's identifiers: a non-nullable LiveStats id plus optional QuadeTra, stats-engine
 * and external stats-engine ids. The static factories build the usual combinations by setting the
 * ids they take and leaving the rest null. IsManual and IsEmpty then classify an instance by which
 * ids are null or zero. As a sealed record it compares by value, and `with` expressions copy it
 * through the private copy constructor.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

[DataContract]
public sealed record IdViewModel
{
    /// <summary>
    /// Acts as the record's copy constructor, which `with` expressions call; it copies each
    /// property by hand, so a property added later must be copied here too or clones will lose it.
    /// </summary>
    private IdViewModel(IdViewModel original)
    {
        LiveStatsId = original.LiveStatsId;
        QuadeTraId = original.QuadeTraId;
        StatsEngineId = original.StatsEngineId;
        StatsEngineExternalId = original.StatsEngineExternalId;
    }

    [DataMember(Name = JsonKeys.LiveStatsId)]
    public long LiveStatsId { get; init; }
        
    [DataMember(Name = JsonKeys.QuadeTraId)]
    public long? QuadeTraId { get; init; }

    [DataMember(Name = JsonKeys.StatsEngineId)]
    public long? StatsEngineId { get; init; }

    [DataMember(Name = JsonKeys.StatsEngineExternalId)]
    public string? StatsEngineExternalId { get; init; }

    /// <summary>
    /// True when no external id is set, whatever LiveStatsId holds: WithLiveStats(42) is manual,
    /// while WithQuadeTra(42, 7) is not.
    /// </summary>
    public bool IsManual()
    {
        return QuadeTraId is null && StatsEngineId is null && StatsEngineExternalId is null;
    }

    /// <summary>
    /// Adds a zero LiveStatsId to the manual check: Empty() and WithLiveStats(0) are empty, but
    /// WithLiveStats(5) is manual and not empty.
    /// </summary>
    public bool IsEmpty()
    {
        return LiveStatsId == 0 && IsManual();
    }

    public static IdViewModel Empty()
    {
        return new IdViewModel
        {
            LiveStatsId = 0,
            QuadeTraId = null,
            StatsEngineId = null,
            StatsEngineExternalId = null
        };
    }

    public static IdViewModel WithLiveStats(long id)
    {
        return new IdViewModel
        {
            LiveStatsId = id,
            QuadeTraId = null,
            StatsEngineId = null,
            StatsEngineExternalId = null
        };
    }

    public static IdViewModel WithQuadeTra(long liveStatsId, long quadeTraId)
    {
        return new IdViewModel
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = quadeTraId,
            StatsEngineId = null,
            StatsEngineExternalId = null
        };
    }

    public static IdViewModel WithStatsEngine(long liveStatsId, long statsEngineId)
    {
        return new IdViewModel
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = null,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = null
        };
    }
        
    /// <summary>
    /// Same as the two-argument overload, but also stores the external id, which may be null.
    /// </summary>
    public static IdViewModel WithStatsEngine(long liveStatsId, long statsEngineId, string? statsEngineExternalId)
    {
        return new IdViewModel
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = null,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = statsEngineExternalId
        };
    }

    public static IdViewModel All(long liveStatsId, long quadeTraId, long statsEngineId, string? external)
    {
        return new IdViewModel
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = quadeTraId,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = external
        };
    }
    
    /// <summary>
    /// Declaring the copy constructor removes the implicit parameterless one, so this keeps `new
    /// IdViewModel()` and the factories' object initializers compiling.
    /// </summary>
    public IdViewModel()
    {
    }
}
