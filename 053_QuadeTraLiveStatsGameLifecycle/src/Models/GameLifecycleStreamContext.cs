#nullable enable

namespace QuadeTra.LiveStats.GameLifecycle.Models;

/// <summary>
/// A base context with the information about game lifecycle for the stream gamestate
/// </summary>
public record GameLifecycleStreamContext
{
    /// <summary>
    /// Gets value of the entity id
    /// </summary>
    public required string StreamKey { get; init; }

    /// <summary>
    /// CorrelationId of the game currently sitting in the front
    /// </summary>
    public required Guid CorrelationId { get; init; }

    /// <summary>
    /// Gets value indicated the game has been created from the external feed
    /// </summary>
    public bool ExternalFeed { get; init; } = false;
}
