#nullable enable

namespace QuadeTra.LiveStats.GameLifecycle.Models;

/// <summary>
/// A base result with the information about the specified game
/// </summary>
public record GameStatusResult
{
    /// <summary>
    /// Gets value indicated if the game is already registered
    /// </summary>
    public required bool Exists { get; init; }

    /// <summary>
    /// Gets value indicating if the game has been finalized
    /// </summary>
    public required bool IsFinalized { get; init; }

    /// <summary>
    /// Gets the time in UTC when the game was last updated
    /// </summary>
    public required DateTime? LastUpdatedTimeUtc { get; init; }

    /// <summary>
    /// Determine the game status as not existing
    /// </summary>
    public static GameStatusResult Empty => new()
    {
        Exists = false,
        IsFinalized = false,
        LastUpdatedTimeUtc = null
    };
}
