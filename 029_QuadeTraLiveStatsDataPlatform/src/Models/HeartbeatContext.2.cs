/*
 * Per-fixture heartbeat settings: identifiers for the zone key, how long each pulse stays valid,
 * and how often pulses are sent.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public record HeartbeatContext
{
    public required string FixtureId { get; init; }

    public required string SourceId { get; init; }

    public required string SportId { get; init; }

    public required TimeSpan Expiration { get; init; }

    public required TimeSpan Period { get; init; }
}
