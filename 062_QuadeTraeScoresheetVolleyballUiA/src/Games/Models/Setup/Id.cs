/*
 * One entity's identifiers, held in a sealed record with init-only members, so two Ids with equal
 * values compare equal and cannot be changed after creation.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public sealed record Id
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
    /// Returns LiveStatsId 0 with every optional id null; Team uses this as its default Id.
    /// </summary>
    public static Id Empty()
    {
        return new Id { LiveStatsId = 0, QuadeTraId = null, StatsEngineId = null, StatsEngineExternalId = null };
    }
    
    public static Id WithLiveStats(long id)
    {
        return new Id { LiveStatsId = id, QuadeTraId = null, StatsEngineId = null, StatsEngineExternalId = null };
    }
}
