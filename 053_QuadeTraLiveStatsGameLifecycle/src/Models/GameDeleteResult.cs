#nullable enable

using QuadeTra.LiveStats.GameLifecycle.ErrorCodes;

namespace QuadeTra.LiveStats.GameLifecycle.Models;

/// <summary>
/// A record to represent the game is deletable or not
/// </summary>
public sealed record GameDeleteResult
{
    /// <summary>
    /// A record to represent the game is deletable or not
    /// </summary>
    public required bool Deletable { get; init; }

    /// <summary>
    /// An error code for we cannot delete the game with that reason
    /// </summary>
    public GameDeleteErrorCode? ErrorCode { get; init; }

    /// <summary>
    /// Determine the game is deletable
    /// </summary>
    public static GameDeleteResult Delete => new() { Deletable = true };
}
