/*
 * Init-only record holding a match's identifiers, any of which may be null.
 */
#nullable enable
namespace QuadeTra.LiveStats.Licensing.Models
{
    public sealed record Id
    {
        public required long? QuadeTraId { get; init; }

        public required long? StatsEngineId { get; init; }

        public required string? StatsEngineExternalId { get; init; }
    }
}
