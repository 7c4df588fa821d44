using System;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Interfaces;

/// <summary>
/// Per-fixture, per-feed control of receiving data, mirroring the publishing contract.
/// </summary>
public interface ISubscriberStateHandler
{
    /// <summary>
    /// Invokes when an exception is occurred while subscribe process is on.
    /// </summary>
    event EventHandler<ConnectionErrorEventArgs> SubscriberErrorOccurred;
    /// <summary>
    /// Notifies when whether subscribing is available/not.
    /// </summary>
    event EventHandler<CoverageStatusEventArgs> SubscribableStatusChanged;
    /// <summary>
    /// Returns the current receive state for one feed of one fixture.
    /// </summary>
    IConnectionState GetSubscriberState(string fixtureId, FeedType feed);
    void StartSubscriberScheduler(string fixtureId, FeedType feed);
    void StopSubscriber(string fixtureId, FeedType feed);
    /// <summary>
    /// Applies to every feed of the fixture at once.
    /// </summary>
    void StartAllSubscribersSchedulers(string fixtureId);
    void StopAllSubscribers(string fixtureId);
}
