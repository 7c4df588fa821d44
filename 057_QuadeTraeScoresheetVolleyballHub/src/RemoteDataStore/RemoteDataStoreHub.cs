/*
 * Answers client queries about sending a fixture's data to a remote store, and asks the remote
 * handler to take control of a game. Progress is read synchronously from the fixture's sending
 * service, which is looked up through the services manager. Game status and control requests go
 * through IRemoteDataStoreHandler, together with the request's correlation id. Each method logs
 * any exception and rethrows it as a hub failure with a localized message.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models;
using QuadeTra.LiveStats.Hubs.RemoteStorage;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;
using UiResources = QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources.UiResources;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.RemoteDataStore
{
	public class RemoteDataStoreHub : Hub<IRemoteDataStoreHubClient>
	{
		private readonly IRemoteDataStoreHandler _remoteDataStoreHandler;
		private readonly IRemoteDataStoreSendingServicesManager _sendingServicesManager;
		private static readonly ILogger Logger = LoggerManager.GetLogger<RemoteDataStoreHub>();

		public RemoteDataStoreHub(IRemoteDataStoreHandler remoteDataStoreHandler, IRemoteDataStoreSendingServicesManager sendingServicesManager)
		{
			_remoteDataStoreHandler = remoteDataStoreHandler;
			_sendingServicesManager = sendingServicesManager;
		}

		public RemoteStoreProgress GetRemoteStoreProgress(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				// If no sending service is registered for the fixture, the client receives null
				// rather than an empty progress object.
				if (!_sendingServicesManager.TryGetRemoteDataStoreSendingService(fixtureId, out var sendingService))
				{
					return null;
				}
				var progress = sendingService.GetRemoteStoreProgress(fixtureId);
				// The names change here: the service's LastSequenceNumber becomes
				// LastPublishedEventSequenceNo, and its LastAcknowledgedSequenceNumber becomes
				// LastRegisteredEventSequenceNo.
				return new RemoteStoreProgress
				{
					FixtureId = progress.FixtureId,
					LastPublishedEventSequenceNo = progress.LastSequenceNumber,
					LastRegisteredEventSequenceNo = progress.LastAcknowledgedSequenceNumber
				};
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error while getting live stream publish progress.");
				throw HubHelper.Failure(UiResources.RdsHub_CouldNotRetrieveRdsPublishProgress);
			}
		}

		public async Task<RemoteGameStatus> GetRemoteGameStatus(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				// If requestMetadata is null, reading CorrelationId throws, and the caller gets
				// the same hub failure as for a handler error.
				return await _remoteDataStoreHandler.GetRemoteGameStatus(fixtureId, requestMetadata.CorrelationId);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error when getting remote game status for fixture id " + fixtureId);
				throw HubHelper.Failure(UiResources.RdsHub_CouldNotRetrieveRemoteGameStatus);
			}
		}

		public async Task TakeGameControl(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				await _remoteDataStoreHandler.TakeGameControl(fixtureId, requestMetadata.CorrelationId);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error when taking control of the game for fixture id " + fixtureId);
				throw HubHelper.Failure(UiResources.RdsHub_CouldNotTakeOverControlOfTheGame);
			}
		}
	}
}
