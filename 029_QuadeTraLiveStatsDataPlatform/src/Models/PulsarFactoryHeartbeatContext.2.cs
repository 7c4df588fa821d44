namespace QuadeTra.LiveStats.DataPlatform.Models;

/// <summary>
/// Passed to the Pulsar factory so the producer it builds is tied to one fixture.
/// </summary>
internal record PulsarFactoryHeartbeatContext
{
    // ReSharper disable once InconsistentNaming
    public required string FixtureId { get; init; }
}
