#nullable enable

namespace QuadeTra.LiveStats.GameLifecycle.Models;

/// <summary>
/// A base context with the information about game lifecycle
/// </summary>
public record GameLifecycleContext
{
    /// <summary>
    /// FixtureId of the game currently sitting in the front
    /// </summary>
    public required string FixtureId { get; init; }

    /// <summary>
    /// CorrelationId of the game currently sitting in the front
    /// </summary>
    public required Guid CorrelationId { get; init; }
}
