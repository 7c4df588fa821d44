/*
 * Immutable record of fixture, source and sport ids, all required at creation and compared by
 * value across all three.
 */
using System.Security.Cryptography;
using QuadeTra.LiveStats.LocalStorage;

namespace QuadeTra.LiveStats.DataPlatform.Models
{
    public sealed record UnifiedEventRawZoneKey
    {
        public required string FixtureId { get; init; }

        public required string SourceId { get; init; }

        public required string SportId { get; init; }
    }
}
