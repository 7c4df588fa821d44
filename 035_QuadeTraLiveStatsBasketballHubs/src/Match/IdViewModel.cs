namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

using DataContracts;
using System.Runtime.Serialization;

/// <summary>
/// Record equality between two IdViewModel instances compares all four fields, unlike the long?
/// operators below.
/// </summary>
[DataContract]
public sealed record IdViewModel
{
    [DataMember(Name = "liveStatsId")]
    public long LiveStatsId { get; init; }

    [DataMember(Name = "quadeTraId")]
    public long? QuadeTraId { get; init; }

    [DataMember(Name = "statsEngineId")]
    public long? StatsEngineId { get; init; }

    [DataMember(Name = "statsEngineExternalId")]
    public string StatsEngineExternalId { get; init; }

    /// <summary>
    /// True when no external identifier is set, whatever LiveStatsId holds.
    /// </summary>
    public bool IsManual()
    {
        return QuadeTraId == null && StatsEngineId == null && StatsEngineExternalId == null;
    }

    /// <summary>
    /// Stricter than IsManual: LiveStatsId must also be zero, so an id with only LiveStatsId 5 is
    /// manual but not empty.
    /// </summary>
    public bool IsEmpty()
    {
        return LiveStatsId == 0 && QuadeTraId == null && StatsEngineId == null && StatsEngineExternalId == null;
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

    public static IdViewModel WithStatsEngine(long liveStatsId, long statsEngineId, string statsEngineExternalId)
    {
        return new IdViewModel
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = null,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = statsEngineExternalId
        };
    }

    public static IdViewModel FromDomain(Id id)
    {
        return new IdViewModel
        {
            LiveStatsId = id.LiveStatsId,
            QuadeTraId = id.QuadeTraId,
            StatsEngineId = id.StatsEngineId,
            StatsEngineExternalId = id.StatsEngineExternalId,
        };
    }

    /// <summary>
    /// This comparison bypasses the normal comparison done by record types and will instead
    /// only compare the LiveStatsId values of the IdViewModels. Ideally whenever we compare
    /// IdViewModels, all of the Id fields should be taken into account and the two fields
    /// in question should actually contain the same values. More often than not this is not
    /// the situation however. When updating game actions, we have an IdViewModel with all
    /// fields and we are comparing it to another that was partially populated - and we mean
    /// partially. The caller assumes well, or hopes that the partially populated Id is the
    /// one with a completed LiveStatsId value.
    /// </summary>
    public static bool operator ==(IdViewModel obj1, long? obj2)
    {
        // A null obj1 equals a null obj2, so (null == (long?)null) is true.
        return obj1?.LiveStatsId == obj2;
    }

    /// <summary>
    /// This is the not-equals comparison, see <see cref="IdViewModel.operator =="/> for details.
    /// </summary>
    public static bool operator !=(IdViewModel obj1, long? obj2)
    {
        return obj1?.LiveStatsId != obj2;
    }

    /// <summary>
    /// Mirror overloads so the comparison works with the long on either side.
    /// </summary>
    public static bool operator ==(long? obj1, IdViewModel obj2)
    {
        return obj1 == obj2?.LiveStatsId;
    }

    public static bool operator !=(long? obj1, IdViewModel obj2)
    {
        return obj1 != obj2?.LiveStatsId;
    }
}
