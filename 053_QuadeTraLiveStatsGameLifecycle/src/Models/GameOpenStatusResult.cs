#nullable enable

namespace QuadeTra.LiveStats.GameLifecycle.Models;

/// <summary>
/// A record holding all the available information about game status locally and remotely
/// </summary>
public sealed record GameOpenStatusResult
{
    /// <summary>
    /// Gets value of FixtureId
    /// </summary>
    public required string FixtureId { get; init; }

    /// <summary>
    /// The local game status for a provided context
    /// </summary>
    public required GameStatusResult LocalStatus { get; init; }

    /// <summary>
    /// The remote game status for a provided context
    /// </summary>
    public required GameStatusResult RemoteStatus { get; init; }

    /// <summary>
    /// Gets value indicated if Game is eligible for takeover
    /// </summary>
    public required bool IsGameTakeoverAvailable { get; init; }
}
