using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
using QuadeTra.LiveStats.RemoteDataStore.Client;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.Logging;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    /// <summary>
    /// Wraps every remote data store call in one shared retry policy so all operations back off and
    /// give up in the same way.
    /// </summary>
    public class ResilientRdsClient : IResilientRemoteDataStoreClient
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(ResilientRdsClient));

        private readonly IRemoteDataStoreClient _client;
        private readonly AsyncRetryPolicy _policy;

        public ResilientRdsClient(IRemoteDataStoreClient client)
        {
            _client = client;
            _policy = GetDefaultResiliencePolicies();
        }

        /// <summary>
        /// Handles all request:
        /// Calls can be retried mulitple times;
        /// Please be aware that the caller should be holding a game lock
        /// and if we try again we should only get the game if we currently
        /// hold the lock.
        /// </summary>
        public Task<GetFixtureResponse> GetFixture(GetFixtureRequest request, CancellationToken token)
        {
            // The token only stops the retry loop between attempts; the inner client call is not
            // given it, so an attempt in flight is not cancelled.
            return _policy.ExecuteAsync((cancelToken) => _client.GetFixture(request), token);
        }

        /// <summary>
        /// Handles all request:
        /// Calls can be retried mulitple times;
        /// Please be aware that the caller should be holding a game lock
        /// and if we try again we should only get the game if we currently
        /// hold the lock.
        /// </summary>
        public Task CreateFixture(CreateFixtureRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync((cancelToken) => _client.CreateFixture(request), token);
        }

        /// <summary>
        /// Handles all request:
        /// Calls can be retried mulitple times;
        /// The "LockKey" is check to see if the game is locked by another system.
        /// </summary>
        /// <returns></returns>
        public Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync((cancelToken) => _client.AppendEvents(request), token);
        }

        /// <summary>
        /// Handles all request:
        /// Calls can be retried mulitple times;
        /// The "LockKey" is check to see if the game is locked by another system.
        /// </summary>
        public Task Lock(LockRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync((cancelToken) => _client.Lock(request), token);
        }

        /// <summary>
        /// Handles all request:
        /// Calls can be retried mulitple times;
        /// The "LockKey" is check to see if the game is locked by another system.
        /// </summary>
        public Task FinalizeGame(FinalizeGameRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync((cancelToken) => _client.FinalizeGame(request), token);
        }

        public Task UpdateFixtureMetadata(UpdateFixtureRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync((cancelToken) => _client.UpdateFixture(request), token);
        }

        public Task SaveFixtureData(SaveFixtureDataRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync((cancelToken) => _client.SaveFixtureData(request), token);
        }

        public Task SaveImage(SaveFixtureFileRequest request, CancellationToken token)
        {
            return _policy.ExecuteAsync((cancelToken) => _client.SaveFixtureFile(request), token);
        }

        private static AsyncRetryPolicy GetDefaultResiliencePolicies()
        {
            AsyncRetryPolicy
                retryPolicy = Policy
                    .Handle<Exception>()
                    .WaitAndRetryAsync(1000, RetryTimer, PolicyOnRetry);

            return retryPolicy;
            
            // Attempt i waits 2^(i-1) seconds, capped at 60: 1, 2, 4, 8, 16, 32, then 60 from
            // attempt 7 onward.
            TimeSpan RetryTimer(int i)
            {
                var next = Math.Pow(2, i - 1);
                return TimeSpan.FromSeconds(next > 60 ? 60 : next);
            }

            void PolicyOnRetry(Exception exception, TimeSpan timespan, int retryCounter, Context context)
            {
                
                // Refused, not-found and invalid requests cannot succeed on retry, so rethrowing
                // from the retry callback ends the policy and surfaces the error to the caller.
                if (exception is ForbiddenException || exception is NotFoundException || exception is ValidationException)
                {
                    throw exception;
                }
                // Other failures are logged at warning level and retried after the computed wait.
                _logger.Warn(exception, "Problem with sending request to AWS api");

            }
        }
    }
}
