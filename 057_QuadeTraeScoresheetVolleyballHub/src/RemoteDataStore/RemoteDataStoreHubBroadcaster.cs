/*
 * Pushes remote store publish progress to clients. On construction it subscribes to the sending
 * services manager's PublishStatusChanged event, and Dispose removes the handler. Each event is
 * turned into a RemoteStoreProgress and passed to CallOnClients.
 */
using System;
using QuadeTra.LiveStats.Hubs.RemoteStorage;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.RemoteDataStore
{
	public class RemoteDataStoreHubBroadcaster : HubBroadcaster<RemoteDataStoreHub, IRemoteDataStoreHubClient>, IDisposable
	{
		private readonly IRemoteDataStoreSendingServicesManager _sendingService;

		public RemoteDataStoreHubBroadcaster(IHubContext<RemoteDataStoreHub, IRemoteDataStoreHubClient> context, 
			IRemoteDataStoreSendingServicesManager sendingService) : base(context)
		{
			_sendingService = sendingService;
			_sendingService.PublishStatusChanged += OnPublishStatusChanged;
		}

		public void Dispose()
		{
			_sendingService.PublishStatusChanged -= OnPublishStatusChanged;
		}

		private void OnPublishStatusChanged(object sender, PublishStatusChangedEventArgs e)
		{
			// The event already carries published and registered sequence numbers, so they map one
			// to one into the same shape that RemoteDataStoreHub.GetRemoteStoreProgress returns.
			var remoteStoreStatusViewModel = new RemoteStoreProgress()
			{
				FixtureId = e.FixtureId,
				LastPublishedEventSequenceNo = e.LastPublishedEventSequenceNo,
				LastRegisteredEventSequenceNo = e.LastRegisteredEventSequenceNo,
			};

			CallOnClients(x => x.OnRemoteStoreStatusChanged(remoteStoreStatusViewModel));
		}
	}
}
