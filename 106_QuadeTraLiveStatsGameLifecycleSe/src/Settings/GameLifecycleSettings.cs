/*
 * Describes a game's setup: its kind, subscriber and publisher feeds that default to empty arrays,
 * and an optional prematch provider.
 */
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.GameLifecycle.Services.Settings;

public sealed class GameLifecycleSettings
{
    public required GameKind GameKind { get; init; }

    public FeedSettings[] Subscribers { get; init; } = [];

    public FeedSettings[] Publishers { get; init; } = [];

    public PrematchProvider? PrematchProvider { get; init; }
}
