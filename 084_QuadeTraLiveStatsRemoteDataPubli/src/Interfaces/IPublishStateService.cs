/*
 * Contract for a source that raises a notification when publishing for a fixture starts and
 * another when it stops.
 */
using System;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;

public interface IPublishStateService
{
    event EventHandler<PublishStartedEventArgs> PublishStarted;

    event EventHandler<PublishStateEventArgs> PublishStopped;
}
