/*
 * Wraps the remote data store client with Polly retry policies. GetFixture and AppendEvents first
 * try a short policy. If that fails, they raise a Disconnected event, retry under a long policy
 * and then raise Connected. Every other call goes straight through the long policy. Both policies
 * retry any exception with capped exponential back-off, except forbidden, not-found and validation
 * errors, which end the retries.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
using QuadeTra.LiveStats.RemoteDataStore.Client.V1;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using Polly;
using Polly.Retry;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.RemoteStorage.Clients
{
	public sealed class ResilientRemoteDataStoreClient : IResilientRemoteDataStoreClient
	{
		private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(ResilientRemoteDataStoreClient));
		private readonly IRemoteDataStoreClient _client;
		/// <summary>
		/// Up to 1000 retries with waits capped at 60 seconds; built once and reused by every call.
		/// </summary>
		private readonly AsyncRetryPolicy _longPolicy;
		/// <summary>
		/// One retry after a one-second wait, so a failure is noticed quickly before a
		/// disconnection is announced.
		/// </summary>
		private readonly AsyncRetryPolicy _shortPolicy;
		/// <summary>
		/// Raised only by GetFixture and AppendEvents, with the request's fixture id and the new
		/// state.
		/// </summary>
		public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

		public ResilientRemoteDataStoreClient(IRemoteDataStoreClient client)
		{
			_client = client;
			_longPolicy = GetResiliencePolicies();
			_shortPolicy = GetResiliencePolicies(retryCount: 1, maxRetryTime: 5);
		}

		public async Task<GetFixtureResponse> GetFixture(GetFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default)
		{
			// ExecuteAndCaptureAsync returns the outcome instead of throwing, so a failure can
			// fall through to the long policy. The token reaches only the policy, which checks it
			// between tries and while waiting; the client call itself gets no token.
			var intermediatePolicy = await _shortPolicy.ExecuteAndCaptureAsync(_ => _client.GetFixture(request, correlationId), cancellationToken);

			if (intermediatePolicy.Outcome == OutcomeType.Failure)
			{
				// Disconnected is raised before the long retry starts and Connected after it
				// returns, so subscribers see the pair around the whole wait.
				RaiseRemoteStorageConnectionStateChanged(request.FixtureId, ConnectionState.Disconnected);
				intermediatePolicy = await _longPolicy.ExecuteAndCaptureAsync(_ => _client.GetFixture(request, correlationId), cancellationToken);
				RaiseRemoteStorageConnectionStateChanged(request.FixtureId, ConnectionState.Connected);
			}

			if (intermediatePolicy.Outcome == OutcomeType.Successful)
				return intermediatePolicy.Result;

			// A failure here always comes from the long run, since any short failure replaces the
			// result; the captured exception is thrown to the caller.
			if (intermediatePolicy.FinalException is not null)
				throw intermediatePolicy.FinalException;

			return intermediatePolicy.Result;
		}

		/// <summary>
		/// The remaining operations use only the long policy through ExecuteAsync, so exhausted
		/// retries throw directly and no connection events are raised.
		/// </summary>
		public Task CreateFixture(CreateFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.CreateFixture(request, correlationId), cancellationToken);

		public Task DeleteFixture(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
		   _longPolicy.ExecuteAsync(_ => _client.DeleteFixture(request, correlationId), cancellationToken);

		public Task ArchiveFixture(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.ArchiveFixture(request, correlationId), cancellationToken);

		public async Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request, string? correlationId = null, CancellationToken cancellationToken = default)
		{
			var intermediatePolicy = await _shortPolicy.ExecuteAndCaptureAsync(_ => _client.AppendEvents(request, correlationId), cancellationToken);

			if (intermediatePolicy.Outcome == OutcomeType.Failure)
			{
				RaiseRemoteStorageConnectionStateChanged(request.FixtureId, ConnectionState.Disconnected);
				intermediatePolicy = await _longPolicy.ExecuteAndCaptureAsync(_ => _client.AppendEvents(request, correlationId), cancellationToken);
				RaiseRemoteStorageConnectionStateChanged(request.FixtureId, ConnectionState.Connected);
			}

			// Same decision as GetFixture: the result on success; otherwise the captured exception
			// is thrown, or the default result is returned if none was captured.
			return intermediatePolicy.Outcome == OutcomeType.Successful ? intermediatePolicy.Result : intermediatePolicy.FinalException == null ? intermediatePolicy.Result : throw intermediatePolicy.FinalException;
		}

		public Task Lock(LockRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.Lock(request, correlationId), cancellationToken);

		public Task Unlock(LockedFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.Unlock(request, correlationId), cancellationToken);

		public Task FinalizeGame(FinalizeGameRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.FinalizeGame(request, correlationId), cancellationToken);

		public Task UpdateFixtureMetadata(UpdateFixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			 _longPolicy.ExecuteAsync(_ => _client.UpdateFixture(request, correlationId), cancellationToken);

		public Task SaveFixtureData(SaveFixtureDataRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
		   _longPolicy.ExecuteAsync(_ => _client.SaveFixtureData(request, correlationId), cancellationToken);

		public Task<GetFixtureDataResponse> GetFixtureData(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.GetFixtureData(request, correlationId), cancellationToken);

		public Task<GetFixtureFilesResponse> GetFixtureFiles(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
		   _longPolicy.ExecuteAsync(_ => _client.GetFixtureFiles(request, correlationId), cancellationToken);

		public Task SaveFixtureFile(SaveFixtureFileRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
		   _longPolicy.ExecuteAsync(_ => _client.SaveFixtureFile(request, correlationId), cancellationToken);

		public Task DeleteFixtureFile(DeleteFixtureFileRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.DeleteFixtureFile(request, correlationId), cancellationToken);

		public Task<GetEventsResponse> GetEvents(FixtureRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.GetEvents(request, correlationId), cancellationToken);

		public Task<GetEventsResponse> GetEventsBatch(GetEventsBatchRequest request, string? correlationId = null, CancellationToken cancellationToken = default) =>
			_longPolicy.ExecuteAsync(_ => _client.GetEventsBatch(request, correlationId), cancellationToken);

		/// <summary>
		/// Handles every exception type. With the defaults, retries 1 to 7 wait 1, 2, 4, 8, 16, 32
		/// and then 60 seconds (64 capped), and every later retry waits 60. With maxRetryTime 5,
		/// the cap applies from the fourth retry.
		/// </summary>
		private static AsyncRetryPolicy GetResiliencePolicies(int retryCount = 1000, int maxRetryTime = 60) =>
		   Policy.Handle<Exception>()
				 .WaitAndRetryAsync(
					 retryCount,
					 i =>
					 {
						 // Polly numbers retries from 1, so the first wait is 2^0 = 1 second.
						 var exponentialTime = Math.Pow(2, i - 1);
						 return TimeSpan.FromSeconds(exponentialTime > maxRetryTime ? maxRetryTime : exponentialTime);
					 },
					 (exception, _, _, _) =>
					 {
						 // Throwing from the retry callback ends the policy at once, so these
						 // errors are not retried. Under ExecuteAndCaptureAsync they are captured
						 // as a failure; under ExecuteAsync they reach the caller.
						 if (exception is ForbiddenException or NotFoundException or ValidationException)
							 throw exception;

						 _logger.Error(exception, "Error while sending request to Remote Data Store");
					 });

		private void RaiseRemoteStorageConnectionStateChanged(string fixtureId, ConnectionState connectionState)
		{
			// A throwing subscriber is logged and ignored, so it cannot abort the request being
			// retried.
			try
			{
				ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(fixtureId, connectionState));
			}
			catch (Exception e)
			{
				_logger.Error(e, "Error when handling {0} of {1}", connectionState, nameof(ConnectionStateChanged));
			}
		}
	}
}
