/*
 * Wraps each remote data store call in one Polly retry policy built in the constructor, so each
 * public method just forwards its request through _policy.ExecuteAsync. Any exception triggers a
 * retry, up to 1000 times, with a wait of 2^(retry-1) seconds capped at 60 between attempts.
 * Forbidden, not-found and validation exceptions are rethrown from the retry callback, which ends
 * the retries and passes them to the caller; all others are logged as warnings and retried.
 */
using QuadeTra.LiveStats.RemoteDataStore.Client;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.Logging;
using Polly;
using Polly.Retry;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Clients
{
    [ExcludeFromCodeCoverage]
    public class ResilientRemoteDataStoreClient : IResilientRemoteDataStoreClient
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(ResilientRemoteDataStoreClient));

        private readonly IRemoteDataStoreClient _client;
        /// <summary>
        /// Created once per instance and shared by all methods; the retry count starts again on
        /// each ExecuteAsync call.
        /// </summary>
        private readonly AsyncRetryPolicy _policy;

        public ResilientRemoteDataStoreClient(IRemoteDataStoreClient client)
        {
            _client = client;
            _policy = GetDefaultResiliencePolicies();
        }

        /// <summary>
        /// The token goes to ExecuteAsync only, so it can cancel the waits between attempts; the
        /// lambda discards it, and the client call runs without it. The methods below follow the
        /// same pattern.
        /// </summary>
        public Task CreateFixture(CreateFixtureRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync(_ => _client.CreateFixture(request), token);
        }

        public Task<GetFixtureResponse> GetFixture(RequestBase request, CancellationToken token)
        {
            return _policy.ExecuteAsync(_ => _client.GetFixture(request), token);
        }

        public Task SaveFixtureData(SaveFixtureDataRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync(_ => _client.SaveFixtureData(request), token);
        }

        public Task UpdateFixtureMetadata(UpdateFixtureRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync(_ => _client.UpdateFixtureMetadata(request), token);
        }

        public Task Lock(LockRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync(_ => _client.Lock(request), token);
        }

        public Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync(_ => _client.AppendEvents(request), token);
        }

        public Task FinalizeGame(FinalizeGameRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync(_ => _client.FinalizeGame(request), token);
        }

        private static AsyncRetryPolicy GetDefaultResiliencePolicies()
        {
            return Policy
                .Handle<Exception>()
                .WaitAndRetryAsync(
                    retryCount: 1000,
                    sleepDurationProvider: i =>
                    {
                        // Exponential backoff capped at 60 seconds
#pragma warning disable S2245
                        var powTimeSpan = Math.Pow(2, i - 1);
#pragma warning restore S2245

                        // Retries 1 to 6 wait 1, 2, 4, 8, 16 and 32 seconds. Retry 7 computes 64,
                        // which is capped to 60, and each later retry also waits 60, so using all
                        // 1000 retries means about 59,703 seconds of waiting.
                        return TimeSpan.FromSeconds(powTimeSpan > 60 ? 60 : powTimeSpan);
                    },
                    onRetry: (result, timeSpan, retryCounter, context) =>
                    {
                        if (result is ForbiddenException
                            || result is NotFoundException
                            || result is ValidationException)
                        {
                            // Throwing here escapes the policy before the next wait, so these
                            // three exception types are not retried.
                            throw result;
                        }

                        Logger.Warn(result, "Problem with sending request to AWS api");
                    });

        }
    }
}
