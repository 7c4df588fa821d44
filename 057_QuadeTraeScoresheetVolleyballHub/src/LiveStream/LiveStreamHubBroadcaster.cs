/*
 * Relays live stream controller events to SignalR clients. The constructor subscribes to the
 * controller's status and progress events, and Dispose removes both handlers. Each event is turned
 * into a hub view model and passed to CallOnClients. Status is converted between two enum types by
 * a cast, and progress is copied field by field.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Hubs.LiveStream;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;
using ProgressState = QuadeTra.LiveStats.Hubs.LiveStream.Models.ProgressState;
using ConnectionState = QuadeTra.LiveStats.Hubs.LiveStream.Models.LiveStreamConnectionState;
using ILiveStreamController = QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.ILiveStreamController;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.LiveStream
{
	public class LiveStreamHubBroadcaster : HubBroadcaster<LiveStreamHub, ILiveStreamHubClient>, IDisposable
	{
		private static readonly ILogger Logger = LoggerManager.GetLogger<LiveStreamHubBroadcaster>();
		private readonly ILiveStreamController _liveStreamController;

		public LiveStreamHubBroadcaster(ILiveStreamController liveStreamController,
			IHubContext<LiveStreamHub, ILiveStreamHubClient> context) : base(context)
		{
			_liveStreamController = liveStreamController;

			liveStreamController.LiveStreamStatusChanged += LiveStreamControllerOnLiveStreamStatusChanged;
			liveStreamController.LiveStreamProgressChanged += LiveStreamControllerOnLiveStreamProgressChanged;
		}

		public void Dispose()
		{
			_liveStreamController.LiveStreamProgressChanged -= LiveStreamControllerOnLiveStreamProgressChanged;
			_liveStreamController.LiveStreamStatusChanged -= LiveStreamControllerOnLiveStreamStatusChanged;
		}

		private void LiveStreamControllerOnLiveStreamStatusChanged(object sender,
			LiveStreamStatusChangedEventArgs liveStreamStatusChangedEventArgs)
		{
			Logger.Debug("Live Stream Published Status Change received: {0}", liveStreamStatusChangedEventArgs.LiveStreamStatus);

			var status = liveStreamStatusChangedEventArgs.LiveStreamStatus;

			// The status is carried over by a cast, which keeps its numeric value, so the hub
			// model's enum values must match the controller's for these four states.
			var connectionStateViewModel = new ConnectionState();
			switch (status)
			{
				case LiveStreamStatus.Disconnected:
				case LiveStreamStatus.Connected:
				case LiveStreamStatus.Connecting:
					connectionStateViewModel.Status = (QuadeTra.LiveStats.Hubs.LiveStream.Models.LiveStreamStatus)status;
					break;
				// Only a connection failure also copies the event's message; for the other states,
				// Message keeps its default.
				case LiveStreamStatus.ConnectionFailure:
					connectionStateViewModel.Status = (QuadeTra.LiveStats.Hubs.LiveStream.Models.LiveStreamStatus)status;
					connectionStateViewModel.Message = liveStreamStatusChangedEventArgs.Message;
					break;
				// Any status other than these four throws inside the event handler, so no client
				// is notified and the exception propagates to the code that raised the event.
				default:
					throw new ArgumentOutOfRangeException();
			}

			Logger.Debug("Notifying Live Stream Published Status Change to Clients: {0}, {1}", status, connectionStateViewModel.Message);

			CallOnClients(c => c.OnLiveStreamPublisherConnectionStatusChanged(connectionStateViewModel));
		}

		private void LiveStreamControllerOnLiveStreamProgressChanged(object sender, LiveStreamProgressChangedEventArgs e)
		{
			// Unlike LiveStreamHub.GetProgress, this handler does not set
			// IsSubmitPostGameEditsInProgress, so pushed updates carry only the fixture and the
			// two message ids.
			var progressViewModel = new ProgressState()
			{
				FixtureId = e.FixtureId,
				LastMessageId = e.LiveStreamProgress.LastMessageId,
				LastAcknowledgedMessageId = e.LiveStreamProgress.LastAcknowledgedMessageId
			};

			CallOnClients(c => c.OnLiveStreamPublishProgressChanged(progressViewModel));
		}
	}
}
