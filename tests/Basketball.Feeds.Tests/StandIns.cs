/*
 * Answers the publish-state and connection-state interfaces from one boolean. Coverage returns
 * itself as the state of any fixture and feed. It gives the constructor flag for IsEnabled and
 * IsCovered and false for every other mode. Its scheduler and stop methods do nothing and its
 * events drop subscribers, so coverage is fixed once, when the object is built.
 */
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Models;

namespace Basketball.Feeds.Tests;

/// <summary>
/// Stand-in for the program's publish-state handler (its connection-state aggregator): every feed
/// of every fixture is covered (or not) and enabled alike.
/// </summary>
internal sealed class Coverage(bool covered) : IPublishStateHandler, IConnectionState
{
    public bool IsEnabled => covered;
    public bool IsCovered => covered;
    public bool IsPostGameEdit => false;
    public bool IsReStreaming => false;
    public bool IsGameTakeover => false;
    public TimeSpan ConnectionTimeBeforeGameStart => TimeSpan.Zero;
    /// <summary>
    /// A connection starts exactly at game start, matching the zero lead time above, so the
    /// remaining time is always zero.
    /// </summary>
    public DateTime GetConnectionStartTime(DateTime gameStartTimeUtc) => gameStartTimeUtc;
    public TimeSpan GetRemainingTimeTillConnectionStart(DateTime gameStartTimeUtc, DateTime utcNow) => TimeSpan.Zero;

    public event EventHandler<ConnectionErrorEventArgs>? PublishErrorOccurred { add { } remove { } }
    public event EventHandler<CoverageStatusEventArgs>? PublishableStatusChanged { add { } remove { } }
    public IConnectionState GetPublishState(string fixtureId, FeedType feed) => this;
    public PublishProgressState GetPublishProgressState(string fixtureId, FeedType feed) => null!;
    public void SetPublishProgressState(string fixtureId, FeedType feed, PublishProgressState progressState) { }
    public void StartPublishScheduler(string fixtureId, FeedType feed) { }
    public void StopPublish(string fixtureId, FeedType feed) { }
    public void StartAllPublishSchedulers(string fixtureId) { }
    public void StopAllPublishes(string fixtureId) { }
}
