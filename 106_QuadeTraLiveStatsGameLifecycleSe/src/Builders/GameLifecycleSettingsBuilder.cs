/*
 * Gathers feed publishers and subscribers, a game kind and an optional prematch provider through
 * chained calls that each return the same builder, then Build turns them into
 * GameLifecycleSettings. Calls may come in any order and be repeated, and feeds keep the order
 * they were added in.
 */
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.GameLifecycle.Services.Builders;

public sealed class GameLifecycleSettingsBuilder
{
    private readonly List<FeedSettings> _subscribers = new();
    private readonly List<FeedSettings> _publishers = new();
    /// <summary>
    /// Left at the enum's default value if WithGameKind is never called.
    /// </summary>
    private GameKind _gameKind;
    private PrematchProvider? _prematchProvider = null;

    public GameLifecycleSettingsBuilder WithEnabledPublisher(
        FeedType type,
        FeedSchema schema,
        params FeedSource[] sources)
    {
        // Every call appends a new entry, even for a type and schema already added; no sources
        // gives an empty list.
        _publishers.Add(new FeedSettings
        {
            IsEnabled = true,
            Type = type,
            Schema = schema,
            Sources = sources.ToList(),
        });

        return this;
    }

    public GameLifecycleSettingsBuilder WithDisabledPublisher(
        FeedType type,
        FeedSchema schema,
        params FeedSource[] sources)
    {
        _publishers.Add(new FeedSettings
        {
            IsEnabled = false,
            Type = type,
            Schema = schema,
            Sources = sources.ToList(),
        });

        return this;
    }

    public GameLifecycleSettingsBuilder WithEnabledSubscriber(
        FeedType type,
        FeedSchema schema,
        params FeedSource[] sources)
    {
        _subscribers.Add(new FeedSettings
        {
            IsEnabled = true,
            Type = type,
            Schema = schema,
            Sources = sources.ToList(),
        });

        return this;
    }

    public GameLifecycleSettingsBuilder WithPrematchProvider(PrematchProvider value)
    {
        // A later call replaces the earlier value; with no call, Build passes null.
        _prematchProvider = value;

        return this;
    }

    public GameLifecycleSettingsBuilder WithGameKind(GameKind value)
    {
        _gameKind = value;

        return this;
    }

    /// <summary>
    /// ToArray copies the lists, so feeds added after Build leave settings already built unchanged.
    /// </summary>
    public GameLifecycleSettings Build()
        => new()
        {
            GameKind = _gameKind,
            PrematchProvider = _prematchProvider,
            Subscribers = _subscribers.ToArray(),
            Publishers = _publishers.ToArray(),
        };
}
