/*
 * Carries an action's identifiers across systems: a LiveStats id that is always a number, plus an
 * optional QuadeTra id, a stats engine id and an external stats engine key. The static factories
 * fill whichever combination a caller has, and FromDomain copies a DataContracts.Id. Record
 * equality between two Id values compares all four properties. The extra operators and
 * Equals(long) compare only LiveStatsId with a raw number.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

#pragma warning disable SA1649
public sealed record Id : IEquatable<long>
{
    /// <summary>
    /// Has a public setter while the other ids are init-only, so it can be changed after the record
    /// is built.
    /// </summary>
    public long LiveStatsId { get; set; }

    public long? QuadeTraId { get; init; }

    public long? StatsEngineId { get; init; }

    public string? StatsEngineExternalId { get; init; }

    /// <summary>
    /// A LiveStatsId of 0 counts as new. Empty() and any id built with 0 report true.
    /// </summary>
    public bool IsNew() => LiveStatsId == default;

    /// <summary>
    /// Ignores LiveStatsId. For example, WithLiveStats(5) is manual, while WithQuadeTra(5, 7) is
    /// not.
    /// </summary>
    public bool IsManual() => QuadeTraId is null && StatsEngineId is null && StatsEngineExternalId is null;

    public static Id Empty() =>
        new()
        {
            LiveStatsId = default,
            QuadeTraId = default,
            StatsEngineId = default,
            StatsEngineExternalId = default
        };

    /// <summary>
    /// The parameters are non-nullable, so passing 0 stores 0 rather than null in the optional ids,
    /// and IsManual then returns false.
    /// </summary>
    public static Id All(long liveStatsId, long quadeTraId, long statsEngineId, string? external) =>
        new()
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = quadeTraId,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = external
        };

    public static Id WithLiveStats(long id) =>
        new()
        {
            LiveStatsId = id,
            QuadeTraId = default,
            StatsEngineId = default,
            StatsEngineExternalId = default
        };

    public static Id WithQuadeTra(long liveStatsId, long quadeTraId) =>
        new()
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = quadeTraId,
            StatsEngineId = default,
            StatsEngineExternalId = default
        };

    public static Id WithStatsEngine(long liveStatsId, long statsEngineId) =>
        new()
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = default,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = default
        };

    public static Id WithStatsEngine(long liveStatsId, long statsEngineId, string statsEngineExternalId) =>
        new()
        {
            LiveStatsId = liveStatsId,
            QuadeTraId = default,
            StatsEngineId = statsEngineId,
            StatsEngineExternalId = statsEngineExternalId
        };

    public static Id FromDomain(DataContracts.Id id) =>
        new()
        {
            LiveStatsId = id.LiveStatsId,
            QuadeTraId = id.QuadeTraId,
            StatsEngineId = id.StatsEngineId,
            StatsEngineExternalId = id.StatsEngineExternalId
        };

    /// <summary>
    /// Only LiveStatsId is compared. A null Id gives a null left side, so a null Id equals a null
    /// number but differs from every value, including 0.
    /// </summary>
    public static bool operator ==(Id? obj1, long? obj2) => obj1?.LiveStatsId == obj2;

    public static bool operator !=(Id? obj1, long? obj2) => obj1?.LiveStatsId != obj2;

    public static bool operator ==(long? obj1, Id? obj2) => obj1 == obj2?.LiveStatsId;

    public static bool operator !=(long? obj1, Id? obj2) => obj1 != obj2?.LiveStatsId;

    /// <summary>
    /// Matches the operators above by using LiveStatsId alone. Comparing two Id records still
    /// checks every property.
    /// </summary>
    public bool Equals(long other)
    {
        return LiveStatsId == other;
    }
}
