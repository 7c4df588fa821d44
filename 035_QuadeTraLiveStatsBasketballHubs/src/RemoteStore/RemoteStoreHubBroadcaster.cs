/*
 * Relays publish-status changes from remote storage to every client connected to RemoteStoreHub.
 * The constructor subscribes to PublishStatusChanged, and each event is copied into a
 * RemoteStorageStatusViewModel and broadcast. Dispose unsubscribes; until it is called, the event
 * source holds a reference to this broadcaster and it keeps broadcasting.
 */
using QuadeTra.LiveStats.Basketball.Hubs.SignalR;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.RemoteStore
{
  public class RemoteStoreHubBroadcaster : HubBroadcaster<RemoteStoreHub, IRemoteStoreHubClient>, IDisposable
  {
    private readonly INotifyPublishStatusChanged _remoteStorageStatusUpdater;

    public RemoteStoreHubBroadcaster(INotifyPublishStatusChanged remoteStorageStatusUpdater)
    {
      _remoteStorageStatusUpdater = remoteStorageStatusUpdater;
      remoteStorageStatusUpdater.PublishStatusChanged += RemoteStorageStatusStateChanged;
    }

    private void RemoteStorageStatusStateChanged(object sender, PublishStatusChangedEventArgs e)
    {
      var status = new RemoteStorageStatusViewModel
      {
        FixtureId = e.FixtureId,
        LastRegisteredEventSequenceNo = e.LastRegisteredEventSequenceNo,
        LastPublishedEventSequenceNo = e.LastPublishedEventSequenceNo,
        IsFinalizedGamePublished = e.IsFinalizedGamePublished
      };
      // Each update goes to all connected clients regardless of fixture; the FixtureId in the
      // model identifies the game that changed.
      CallOnClients(c => c.OnRemoteStoreStatusChanged(status));
    }

    public void Dispose()
    {
      _remoteStorageStatusUpdater.PublishStatusChanged -= RemoteStorageStatusStateChanged;
    }
  }
}
