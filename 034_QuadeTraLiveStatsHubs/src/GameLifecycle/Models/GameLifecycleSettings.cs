/*
 * Init-only settings for a game's lifecycle: subscriber and publisher feed lists default to empty
 * arrays rather than null, and the game kind is mandatory.
 */
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Hubs.GameLifecycle.Models;

public sealed class GameLifecycleSettings
{
    public FeedSettings[] Subscribers { get; init; } = [];
    public FeedSettings[] Publishers { get; init; } = [];
    /// <summary>
    /// Marked required, so every object initializer must set it or compilation fails.
    /// </summary>
    public required GameKind GameKind { get; init; }
    public PrematchProvider? PrematchProvider { get; init; }
}
