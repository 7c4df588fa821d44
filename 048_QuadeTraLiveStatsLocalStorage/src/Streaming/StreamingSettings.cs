/*
 * Per-fixture feed settings, kept as separate subscriber and publisher lists searched by feed
 * type. Lookups return the first entry of a type, and the add-or-update methods remove that entry
 * before appending, which keeps one entry per type when all changes go through them. Missing
 * entries are read differently: a subscriber without settings counts as disabled, but a publisher
 * without settings counts as enabled.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.LocalStorage.Streaming;

[DataContract]
public sealed class StreamingSettings
{
    [DataMember(IsRequired = true)]
    public required string FixtureId { get; init; }

    [DataMember(IsRequired = true)]
    public List<FeedSettings> SubscribersSettings { get; init; } = new List<FeedSettings>();

    [DataMember(IsRequired = true)]
    public List<FeedSettings> PublisherSettings { get; init; } = new List<FeedSettings>();

    /// <summary>
    /// Opt-in check: true only when an entry exists and IsEnabled is set.
    /// </summary>
    public bool IsSubscriberEnabled(FeedType type)
    {
        var settings = GetSubscriberSettings(type);
        return settings is { IsEnabled: true };
    }

    /// <summary>
    /// Opt-out check: with no entry for the type this returns true, and only an explicit disabled
    /// entry returns false.
    /// </summary>
    public bool IsPublisherEnabled(FeedType type)
    {
        var settings = GetPublisherSettings(type);
        return settings is null || settings.IsEnabled;
    }

    /// <summary>
    /// List.Find returns the first entry with a matching type, or null if there is none.
    /// </summary>
    public FeedSettings? GetSubscriberSettings(FeedType type)
    {
        return SubscribersSettings.Find(x => x.Type == type);
    }

    public FeedSettings? GetPublisherSettings(FeedType type)
    {
        return PublisherSettings.Find(x => x.Type == type);
    }

    /// <summary>
    /// The old entry is removed and the new one appended, so an updated type moves to the end of
    /// the list.
    /// </summary>
    public void AddOrUpdateSubscriber(FeedSettings settings)
    {
        var current = GetSubscriberSettings(settings.Type);
        if (current != null)
        {
            SubscribersSettings.Remove(current);
        }

        SubscribersSettings.Add(settings);
    }

    /// <summary>
    /// Same replace-then-append rule as for subscribers, applied to the publisher list.
    /// </summary>
    public void AddOrUpdatePublisher(FeedSettings settings)
    {
        var current = GetPublisherSettings(settings.Type);
        if (current != null)
        {
            PublisherSettings.Remove(current);
        }

        PublisherSettings.Add(settings);
    }
}
