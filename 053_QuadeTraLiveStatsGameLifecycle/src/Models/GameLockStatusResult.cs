#nullable enable

namespace QuadeTra.LiveStats.GameLifecycle.Models;

/// <summary>
/// A record to hold the information about status of the locked game and connection
/// </summary>
public sealed record GameLockStatusResult : GameStatusResult
{
    /// <summary>
    /// Gets value indicated the game is already locked by someone else
    /// </summary>
    public required bool Locked { get; init; }

    /// <summary>
    /// Gets value indicated the game is locked by this machine
    /// </summary>
    public required bool LockedByThisMachine { get; init; }
}
