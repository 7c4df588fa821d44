using System;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Interfaces;

/// <summary>
/// Per-fixture, per-feed control of sending data, with errors and availability changes raised as
/// events.
/// </summary>
public interface IPublishStateHandler
{
    /// <summary>
    /// Invokes when an exception is occurred while publish process is on.
    /// </summary>
    event EventHandler<ConnectionErrorEventArgs> PublishErrorOccurred;
    /// <summary>
    /// Notifies when whether publishing is available/not.
    /// </summary>
    event EventHandler<CoverageStatusEventArgs> PublishableStatusChanged;
    /// <summary>
    /// Returns the current connection state for one feed of one fixture.
    /// </summary>
    IConnectionState GetPublishState(string fixtureId, FeedType feed);
    void StartPublishScheduler(string fixtureId, FeedType feed);
    void StopPublish(string fixtureId, FeedType feed);
    /// <summary>
    /// Applies to every feed of the fixture, as the per-feed calls do to one.
    /// </summary>
    void StartAllPublishSchedulers(string fixtureId);
    void StopAllPublishes(string fixtureId);
}
