/*
 * Serves stored games and remote operations on them to SignalR clients. GetGames reads games from
 * IExistingGamesService, translates them and flags each one's support against the environment
 * configuration. The remote calls all follow one sequence under a single timeout: find or accept a
 * stream key, authenticate with it, resolve the fixture id, call the remote data store, then
 * revoke the authentication. Known failures map to specific localized HubHelper.Failure messages.
 * Anything else is logged and mapped to a generic message.
 */
using QuadeTra.eScoresheet.Volleyball.Hubs.Extensions;
using QuadeTra.eScoresheet.Volleyball.Prematch;
using QuadeTra.eScoresheet.Volleyball.Prematch.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Exceptions;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
using QuadeTra.LiveStats.Api.Exceptions;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Authentication.Exceptions;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Exceptions;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.ExistingGames
{
    public class ExistingGamesHub : Hub<IExistingGamesHubClient>
    {
        private readonly ILogger<ExistingGamesHub> _logger;
        private readonly IExistingGamesService _existingGamesService;
        private readonly IRemoteDataStoreHandler _remoteDataStoreHandler;
        private readonly IAuthenticationService _authenticationService;
        private readonly ILocalGameRepository _localGameRepository;
        private readonly IPrematchService _preMatchService;
        private readonly ILiveStatsEnvironment _livestatsEnvironment;

        public ExistingGamesHub(ILogger<ExistingGamesHub> logger, IExistingGamesService existingGamesService, IRemoteDataStoreHandler remoteDataStoreHandler, IAuthenticationService authenticationService, ILocalGameRepository localGameRepository, IPrematchService preMatchService, ILiveStatsEnvironment livestatsEnvironment)
        {
            _logger = logger;
            _existingGamesService = existingGamesService;
            _remoteDataStoreHandler = remoteDataStoreHandler;
            _authenticationService = authenticationService;
            _localGameRepository = localGameRepository;
            _preMatchService = preMatchService;
            _livestatsEnvironment = livestatsEnvironment;
        }

        public ExistingGame[] GetGames(RequestMetadata _)
        {
            try
            {
                // ToArray forces the lazy UpdateIsSupported to run here, inside the try. That way
                // every IsGameSupported flag is set before the array is returned, and any error
                // from translation or version checks is caught and logged.
                var items = _existingGamesService.GetGames().Translate().UpdateIsSupported(_livestatsEnvironment.Configuration).ToArray();
                return items;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to get stored games.");
                // The exception is logged but not passed into the failure, so the client sees only
                // the localized message.
                throw HubHelper.Failure(UiResources.Couldn_t_get_stored_games);
            }
        }

        /// <summary>
        /// Sets IsGameSupported on each element in place and returns the same array instance, so
        /// the caller's array is changed as well.
        /// </summary>
        private ExistingGame[] UpdateGameUnsupportedItems(ExistingGame[] existingGames)
        {
            foreach (var existingGame in existingGames)
            {
                existingGame.IsGameSupported = GameVersionIsSupported(existingGame.ApplicationVersion);
            }
            return existingGames;
        }

        /// <summary>
        /// Null or empty counts as unsupported. Otherwise the text before the first '-' is parsed
        /// as a Version and compared with LastSupportedGameVersion. For example, '2.3.1-rc' becomes
        /// 2.3.1, which passes against 2.3.0 and fails against 2.4. Version.Parse throws
        /// FormatException for a prefix such as 'abc'.
        /// </summary>
        private bool GameVersionIsSupported(string gameVersionString)
        {
            if (string.IsNullOrEmpty(gameVersionString))
            {
                return false;
            }

            var lastSuportedGameVersion = _livestatsEnvironment.Configuration.LastSupportedGameVersion;
            return Version.Parse(gameVersionString.Split('-')[0]) >=
                   lastSuportedGameVersion;
        }

        public async Task<RemoteGameStatus> GetRemoteGameStatusWithFixtureId(RequestMetadata requestMetadata,
            string fixtureId)
        {
            // The stream key comes from the locally stored game. A missing game and a game without
            // a stream key both fail here, before any remote call or log entry.
            var streamKey = _localGameRepository.Get(fixtureId)?.StreamKey;
            if (streamKey is null)
            {
                throw HubHelper.Failure(UiResources.CouldNotFindTheGame);
            }

            // The fixture id is already known, so the factory only wraps it in a completed task
            // and makes no network call.
            return await GetRemoteGameStatusInternal(requestMetadata, streamKey, _ => Task.FromResult(fixtureId));
        }

        public async Task<RemoteGameStatus> GetRemoteGameStatusWithStreamKey(RequestMetadata requestMetadata,
            string streamKey)
        {
            // Only the stream key is known, so the fixture id is read from the pre-match data.
            // That data is fetched after authentication, under the same cancellation token.
            return await GetRemoteGameStatusInternal(requestMetadata, streamKey, async cancellationToken =>
            {
                var prematchData = await GetPrematchData(streamKey, requestMetadata.CorrelationId, cancellationToken);
                return prematchData.FixtureId;
            });
        }

        /// <summary>
        /// Runs authentication, fixture-id lookup and the status fetch in that order. All three
        /// share one token that cancels after TimeoutConstants.GetPrematchTimeout, so the timeout
        /// bounds the whole chain rather than each step. Revoke is reached only after the status
        /// has been fetched.
        /// </summary>
        private async Task<RemoteGameStatus> GetRemoteGameStatusInternal(RequestMetadata requestMetadata,
            string streamKey, Func<CancellationToken, Task<string>> fixtureIdFactory)
        {
            try
            {
                var cancellationTokenSource = new CancellationTokenSource(TimeoutConstants.GetPrematchTimeout);
                await _authenticationService.Authenticate(streamKey, requestMetadata.CorrelationId,
                    cancellationTokenSource.Token);
                var fixtureId = await fixtureIdFactory(cancellationTokenSource.Token);
                var remoteGameStatus = await _remoteDataStoreHandler.GetRemoteGameStatus(fixtureId,
                    requestMetadata.CorrelationId, cancellationTokenSource.Token);
                _authenticationService.Revoke();
                return remoteGameStatus;
            }
            catch (StreamKeyAuthenticationException)
            {
                // A rejected stream key is reported to the client as a game that could not be
                // found, and nothing is logged.
                throw HubHelper.Failure(UiResources.CouldNotFindTheGame);
            }
            catch (Exception e)
            {
                // Every other failure is logged with the stream key and reported with one generic
                // message. This includes the GameLifecycleException raised by GetPrematchData.
                _logger.LogError(e, "[{0}] Error when getting remote game status.", streamKey);
                throw HubHelper.Failure(UiResources.RdsHub_CouldNotRetrieveRemoteGameStatus);
            }
        }

        public async Task TakeGameControl(RequestMetadata requestMetadata, string fixtureId)
        {
            // Same lookup as the status calls. A missing stream key fails before the try, so that
            // case is not logged.
            var streamKey = _localGameRepository.Get(fixtureId)?.StreamKey;
            if (streamKey is null)
            {
                throw HubHelper.Failure(UiResources.CouldNotFindTheGame);
            }

            try
            {
                // One token with TimeoutConstants.GameTakeoverTimeout covers both the
                // authentication and the takeover request.
                var cancellationTokenSource = new CancellationTokenSource(TimeoutConstants.GameTakeoverTimeout);
                //// authenticate
                await _authenticationService.Authenticate(streamKey, requestMetadata.CorrelationId,
                    cancellationTokenSource.Token);
                //// Takes ownership of the game
                await _remoteDataStoreHandler.TakeGameControl(fixtureId, requestMetadata.CorrelationId,
                    cancellationTokenSource.Token);
                // Revoke runs only when the takeover request succeeded.
                _authenticationService.Revoke();
            }
            catch (StreamKeyAuthenticationException)
            {
                throw HubHelper.Failure(UiResources.RdsHub_CouldNotTakeOverControlOfTheGame);
            }
            catch (GameDoesNotExistException)
            {
                // Each game-state exception from the data store maps to its own localized message
                // without logging. Only the final catch-all writes a log entry.
                throw HubHelper.Failure(UiResources.GameTakeoverHub_ErrorGameDoesNotExist);
            }
            catch (GameIsNotLockedException)
            {
                throw HubHelper.Failure(UiResources.GameTakeoverHub_ErrorGameIsNotLocked);
            }
            catch (GameIsFinalizedException)
            {
                throw HubHelper.Failure(UiResources.GameTakeoverHub_ErrorGameIsFinalized);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{0}] Error when taking control of the game.", fixtureId);
                throw HubHelper.Failure(UiResources.RdsHub_CouldNotTakeOverControlOfTheGame);
            }
        }

        /// <summary>
        /// Wraps pre-match failures in GameLifecycleException. A PrematchException keeps its
        /// message, while any other exception is logged and replaced by a fixed message. Neither
        /// case attaches the original as an inner exception.
        /// </summary>
        private async Task<PrematchData> GetPrematchData(string streamKey, Guid correlationId,
            CancellationToken cancellationToken)
        {
            try
            {
                // The correlation id is handed to the pre-match service as its string form.
                var prematchData = await _preMatchService.GetDataAsync(streamKey, correlationId.ToString(), cancellationToken);
                return prematchData;
            }
            catch (PrematchException ex)
            {
                throw new GameLifecycleException(ex.Message);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to get prematch.");
                throw new GameLifecycleException("Could not get the prematch data.");
            }
        }
    }
}
