using QuadeTra.LiveStats.GameLifecycle.Models.Arguments;

namespace QuadeTra.LiveStats.GameLifecycle.Models.Arguments;

/// <summary>
/// Contains game data related to an event
/// </summary>
public sealed class GameEventArgs : CorrelationEventArgs
{
    /// <summary>
    /// Gets FixtureId of the game currently sitting in the front
    /// </summary>
    public required string FixtureId { get; init; }
}
