/*
 * Composite identifier for a league game made of three optional ids. Being a record with init-only
 * properties, two instances holding the same three values compare equal.
 */
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Hubs.Licensing.Models
{
    [DataContract]
    public sealed record LeagueGameId
    {
        [DataMember(Name = "quadeTraId"), UsedImplicitly]
        public long? QuadeTraId { get; init; }

        [DataMember(Name = "statsEngineId"), UsedImplicitly]
        public long? StatsEngineId { get; init; }

        [DataMember(Name = "statsEngineExternalId"), UsedImplicitly]
        public string? StatsEngineExternalId { get; init; }
    }
}
