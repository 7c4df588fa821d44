/*
 * Lets clients open a live stream connection for a fixture, change and persist the stream port,
 * read the configured host and port, and poll publish progress. Port and host are read from the
 * shared LiveStatsEnvironment configuration, and connection work goes to ILiveStreamController.
 * The last three methods log any exception and then throw a hub failure that carries only a
 * localized message.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Hubs.LiveStream.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs.LiveStream;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;
using ProgressState = QuadeTra.LiveStats.Hubs.LiveStream.Models.ProgressState;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.LiveStream
{
	public class LiveStreamHub : Hub<ILiveStreamHubClient>
	{
		private readonly LiveStatsEnvironment _environment;
		private readonly ILiveStreamController _liveStreamController;
		private static readonly ILogger Logger = LoggerManager.GetLogger<LiveStreamHub>();

		public LiveStreamHub(ILiveStreamController liveStreamController, LiveStatsEnvironment environment)
		{
			_liveStreamController = liveStreamController;
			_environment = environment;
		}

		public void Connect(RequestMetadata requestMetadata, string fixtureId)
		{
			_liveStreamController.Connect(fixtureId);
		}

		public void SetPortAndSave(RequestMetadata requestMetadata, int port)
		{
			try
			{
				// The port is written to configuration and saved before the controller resets its
				// connection on that port. If any step throws, the later steps are skipped and the
				// caller gets one failure.
				_environment.Configuration.DataWareHouseLiveStreamPort = port;
				_environment.SaveConfiguration();
				_liveStreamController.SetPortAndResetConnection(port);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error while setting default port.");
				throw HubHelper.Failure(UiResources.Couldn_t_set_default_port_for_live_stream_connection);
			}
		}

		public LiveStreamConfiguration GetConfiguration(RequestMetadata requestMetadata)
		{
			try
			{
				return new LiveStreamConfiguration()
				{
					Port = _environment.Configuration.DataWareHouseLiveStreamPort,
					Url = _environment.Configuration.DataWareHouseLiveStreamServiceHost
				};
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error while getting live stream configuration.");
				throw HubHelper.Failure(UiResources.Couldn_t_get_live_stream_configuration);
			}
		}

		public ProgressState GetProgress(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				// FixtureId is set first, so the caller still gets a usable object when no
				// progress exists.
				var progressViewModel = new ProgressState()
				{
					FixtureId = fixtureId
				};

				// If there is no controller, or no progress for this fixture, only FixtureId is
				// filled in and every other field keeps its default.
				var liveStreamProgress = _liveStreamController?.GetPublishProgress(fixtureId);
				if (liveStreamProgress == null)
				{
					return progressViewModel;
				}

				progressViewModel.LastMessageId = liveStreamProgress.LastMessageId;
				progressViewModel.LastAcknowledgedMessageId = liveStreamProgress.LastAcknowledgedMessageId;
				// This flag comes from the controller, not from the fixture's progress, and it is
				// set only when progress was found.
				progressViewModel.IsSubmitPostGameEditsInProgress = _liveStreamController.IsSubmitPostGameEditsInProgress;

				return progressViewModel;
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error while getting live stream publish progress.");
				throw HubHelper.Failure(UiResources.Couldn_t_get_webcast_publish_progress);
			}
		}
	}
}
