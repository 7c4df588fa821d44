/*
 * Contract for per-fixture publishing control: it reads one publish type's state, starts or stops
 * schedulers for one or all types, and raises events for errors and publishable-status changes.
 */
using System;
using QuadeTra.LiveStats.Publish.Models;

namespace QuadeTra.LiveStats.Publish.Interfaces;

public interface IPublishStateHandler
{
    IPublishState GetPublishState(string fixtureId, PublishType publishType);
    void StartPublishScheduler(string fixtureId, PublishType publishType);
    void StopPublish(string fixtureId, PublishType publishType);
    void StartAllPublishSchedulers(string fixtureId);
    void StopAllPublishes(string fixtureId);
    event EventHandler<PublishErrorEventArgs> PublishErrorOccurred;
    event EventHandler<PublishableStatusEventArgs> PublishableStatusChanged;
}
