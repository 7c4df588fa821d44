/*
 * Aggregated per-fixture state: game lifecycle flags and start time, a ConnectionState per feed
 * for publishing and for subscribing, and publish progress per feed. The constructor fills all
 * three dictionaries for every FeedType value, so lookups by a defined feed find an entry. A feed
 * without a configured lead time gets TimeSpan.Zero, so its window opens only after the game start
 * time has passed.
 */
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Services;

public sealed class ConnectionStateValue : AggregatedValueBase
{
    /// <summary>
    /// These two dictionaries are filled only in the constructor. Afterwards only the
    /// ConnectionState objects inside them are changed.
    /// </summary>
    private readonly Dictionary<FeedType, ConnectionState> _publishStates = new();
    private readonly Dictionary<FeedType, ConnectionState> _subscriberStates = new();
    /// <summary>
    /// This is concurrent because SetProgress replaces entries after construction.
    /// </summary>
    private readonly ConcurrentDictionary<FeedType, PublishProgressState> _progressStates = new();

    public bool IsGameStarted { get; set; } = false;
    public bool IsGameSetupCompleted { get; set; } = false;
    public bool IsGameFinished { get; set; } = false;
    public bool IsGameFinalized { get; set; } = false;
    public DateTime? GameStartTimeUtc { get; set; }

    public bool IsPostGameEdit { get; }
    
    public bool IsReStreaming { get; }
    
    public bool IsGameTakeover { get; }

    public ConnectionStateValue(string fixtureId,
        IReadOnlyDictionary<FeedType, TimeSpan> publishTimesBeforeGameStart,
        IReadOnlyDictionary<FeedType, TimeSpan> subscribeTimesBeforeGameStart,
        bool isPostGameEdit, bool isReStreaming, bool isGameTakeover)
    {
        FixtureId = fixtureId;
        IsPostGameEdit = isPostGameEdit;
        IsReStreaming = isReStreaming;
        IsGameTakeover = isGameTakeover;

        foreach (FeedType type in Enum.GetValues(typeof(FeedType)))
        {
            var hasValue = publishTimesBeforeGameStart.TryGetValue(type, out var value);
            var hasValue1 = subscribeTimesBeforeGameStart.TryGetValue(type, out var value1);

            _publishStates.Add(type,
                hasValue ?
                    new ConnectionState(value, isPostGameEdit, isReStreaming, isGameTakeover) :
                    new ConnectionState(TimeSpan.Zero, isPostGameEdit, isReStreaming, isGameTakeover));

            _subscriberStates.Add(type,
                hasValue1 ?
                    new ConnectionState(value1, isPostGameEdit, isReStreaming, isGameTakeover) :
                    new ConnectionState(TimeSpan.Zero, isPostGameEdit, isReStreaming, isGameTakeover));

            // Each feed begins with a fresh default PublishProgressState.
            _progressStates.AddOrUpdate(type,
                _ => new PublishProgressState(),
                (_, _) => new PublishProgressState());
        }
    }

    public IConnectionState GetState(FeedType type, ConnectionType connectionType)
    {
        return Get(type, connectionType);
    }

    public void Enable(FeedType type, ConnectionType connectionType)
    {
        Get(type, connectionType).IsEnabled = true;
    }

    public void Disable(FeedType type, ConnectionType connectionType)
    {
        Get(type, connectionType).IsEnabled = false;
    }

    public void SetIsCovered(FeedType type, bool isCovered, ConnectionType connectionType)
    {
        Get(type, connectionType).IsCovered = isCovered;
    }

    public bool IsTimeForConnectionStart(FeedType type, ConnectionType connectionType, DateTime utcNow)
    {
        return Get(type, connectionType).IsTimeForConnectionStart(GameStartTimeUtc, utcNow);
    }

    public PublishProgressState GetProgress(FeedType type)
    {
        // Throws KeyNotFoundException only for a FeedType value that is not defined in the enum.
        return _progressStates[type];
    }

    public void SetProgress(FeedType type, PublishProgressState progressState)
    {
        // Replaces the stored object instead of changing the old one, so earlier callers of
        // GetProgress keep the old instance.
        _progressStates.AddOrUpdate(type, _ => progressState, (_, _) => progressState);
    }

    private ConnectionState Get(FeedType type, ConnectionType connectionType)
    {
        // Any connectionType other than Publishing maps to the subscriber states.
        return connectionType == ConnectionType.Publishing ? _publishStates[type] : _subscriberStates[type];
    }
}
