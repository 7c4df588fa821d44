/*
 * Immutable record grouping fixture, source and sport identifiers with a Period and an Expiration
 * time span.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public sealed record HeartbeatContext
{
    public required string FixtureId { get; init; }
    public required TimeSpan Period { get; init; }
    public required TimeSpan Expiration { get; init; }
    public required string SourceId { get; init; }
    public required string SportId { get; init; }
}
