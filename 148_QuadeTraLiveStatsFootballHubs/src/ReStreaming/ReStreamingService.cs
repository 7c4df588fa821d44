/*
 * Re-streams a list of finished games one at a time and reports every step as a
 * ReStreamStatusChanged event. ReStreamGames checks the app version first. For each valid fixture
 * key, ReStreamGame then reads the fixture's remote status, imports it, opens it locally, resets
 * the match through StatsEngineResetHelper, submits post-game edits and finally closes it.
 * Progress from the LiveStreamAggregator is forwarded as status updates for as long as the service
 * lives, and a single CancellationTokenSource field is shared between a running ReStreamGames and
 * CancelReStreaming.
 */
namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    using QuadeTra.LiveStats.Core;
using System;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using QuadeTra.LiveStats.AutoUpdater.Client.Services;
    using QuadeTra.LiveStats.Configuration.Application;
    using QuadeTra.LiveStats.Configuration.Environments;
    using QuadeTra.LiveStats.DataWarehouse.LiveStream;
    using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;
    using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch;
    using QuadeTra.LiveStats.Football.Hubs.Games;
    using QuadeTra.LiveStats.Publish;
    using QuadeTra.LiveStats.RemoteStorage.Models;
    using QuadeTra.LiveStats.RemoteStorage.Services;
    using QuadeTra.Logging;

    public class ReStreamingService : IReStreamStatusChanged, IDisposable
    {
        static readonly ILogger _logger = LoggerManager.GetLogger<ReStreamingService>();

        private readonly LiveStreamAggregator _liveStreamAggregator;
        private readonly IRemoteFixtureService _remoteDataStoreService;
        private readonly ILiveStatsEnvironment _environment;
        private readonly IAutoUpdaterService _autoUpdater;
        private readonly GameLifecycleManager _gameLifecycleManager;
        private readonly IApplicationMetadata _applicationMetadata;

        public event EventHandler<ReStreamStatusChangedEventArgs> ReStreamStatusChanged;

        public ReStreamingService(LiveStreamAggregator liveStreamAggregator, 
            IRemoteFixtureService remoteDataStoreService, 
            ILiveStatsEnvironment environment,
            IAutoUpdaterService autoUpdater,
            GameLifecycleManager gameLifecycleManager,
            IApplicationMetadata applicationMetadata)
        {
            _liveStreamAggregator = liveStreamAggregator;
            _remoteDataStoreService = remoteDataStoreService;
            _environment = environment;
            _autoUpdater = autoUpdater;
            _gameLifecycleManager = gameLifecycleManager;
            _applicationMetadata = applicationMetadata;
            // Subscribed for the service's lifetime rather than per run, so aggregator progress
            // for any fixture is forwarded even outside a re-stream; Dispose detaches it.
            _liveStreamAggregator.LiveStreamProgressChanged += LiveStreamAggregator_LiveStreamProgressChanged;
        }


        /// <summary>
        /// Null until the first run; each ReStreamGames call replaces it with a new source, and
        /// CancelReStreaming cancels whichever one is current.
        /// </summary>
        CancellationTokenSource _cancellationToken;

        public async void ReStreamGames(string[] fixtureIds, string seAkKey)
        {
            // A version mismatch ends the run before Started is raised, reporting the reason
            // through a Finished event rather than an exception.
            if (!IsLatestAppVersion())
            {
                InvokeReStreamStatusChange(ReStreamState.Finished, null, "Not using latest version of the app. Cannot re-stream.");
                return;
            }

            // Collects the keys of failed games under a fixed header; the header is sent even when
            // nothing failed.
            StringBuilder finishMessage = new StringBuilder(
                "Finished re-streaming successfully." + Environment.NewLine +
                "Games that failed re-stream:" + Environment.NewLine);
            _cancellationToken = new CancellationTokenSource();
            InvokeReStreamStatusChange(ReStreamState.Started, message: "Starting re-streaming...");
            // Every exit from this block raises a Finished event, whether the loop completes, is
            // cancelled or throws.
            try
            {
                foreach (var fixtureKey in fixtureIds)
                {
                    // Cancellation is only checked between fixtures, so a game already inside
                    // ReStreamGame runs to completion first; the finish message then omits the
                    // failure list.
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        _logger.Debug("stopping re-streaming by user initiation...");
                        InvokeReStreamStatusChange(ReStreamState.Finished, message: "Finished re-streaming due cancellation.");
                        return;
                    }

                    // Malformed keys are reported as a checks failure, listed among the failed
                    // games and skipped without contacting the remote store.
                    if (!FixtureKeyHelper.MatchesLiveStreamKeyFormat(fixtureKey))
                    {
                        InvokeReStreamStatusChange(ReStreamState.GameChecksFailed, fixtureKey, message: "Given fixture is not dwh fixture key.");
                        _logger.Warn($"Given key '{fixtureKey}' is not dwh key.");
                        finishMessage.AppendLine(fixtureKey);
                        continue;
                    }

                    // ReStreamGame catches errors from its own steps and reports them through
                    // events, so one bad game does not stop the rest.
                    if (!await ReStreamGame(fixtureKey, seAkKey))
                    {
                        finishMessage.AppendLine(fixtureKey);
                    } 
                }
            }
            catch (Exception ex)
            {
                InvokeReStreamStatusChange(ReStreamState.Finished, message: "Error occured that could not be dealt with: " + ex.Message);
                throw;
            }

            _logger.Debug("Finished re-streaming all games.");
            InvokeReStreamStatusChange(ReStreamState.Finished, message: finishMessage.ToString());
        }

        /// <summary>
        /// Sends a GameInProgress event with no fixture before signalling the token; the running
        /// loop notices the cancellation only at its next fixture, and calling this with no run
        /// started just raises the event.
        /// </summary>
        public void CancelReStreaming()
        {
            InvokeReStreamStatusChange(ReStreamState.GameInProgress, message: "Stopping re-streaming...");
            _cancellationToken?.Cancel();
        }

        /// <summary>
        /// Returns true only when the fixture is finalized, not locked, imported, opened and reset
        /// successfully; every other outcome raises GameChecksFailed or GameFailed and returns
        /// false.
        /// </summary>
        private async Task<bool> ReStreamGame(string fixtureId, string seAkKey)
        {
            bool reStreamSuccess = false;
            try
            {
                // CancellationToken.None means user cancellation does not interrupt the fetch,
                // import or reset for the current game.
                FixtureStatus fixtureStatus = await _remoteDataStoreService.GetFixtureStatus(fixtureId, cancellationToken: CancellationToken.None);

                // Both conditions are required: for example, a finalized but locked game is
                // rejected with a GameChecksFailed event naming both flags.
                var canBeReStreamed = fixtureStatus.IsFinalized && !fixtureStatus.IsLocked ;
                _logger.Debug($"Starting re-streaming of game '{fixtureId}'.");
                if (canBeReStreamed)
                {
                    InvokeReStreamStatusChange(ReStreamState.GameInProgress, fixtureId, message: "Started re-streaming game.");
                    InvokeGameReStreamState(fixtureId, "Importing game from cloud...");
                    await _remoteDataStoreService.ImportFixture(fixtureId, fixtureId, new ImportFixtureSettings { IsReStreaming = true }, cancellationToken: CancellationToken.None);
                    // Opening follows the import, and the game stays open through the reset and
                    // SubmitPostGameEdits until the finally block closes it.
                    _gameLifecycleManager.OpenExistingGame(fixtureId);

                    InvokeGameReStreamState(fixtureId, "Resetting game in Stats Engine...");
                    if (await ResetGame(fixtureId, seAkKey))
                    {
                        // Post-game edits are submitted only after the match reset in the stats
                        // engine has succeeded.
                        _liveStreamAggregator.SubmitPostGameEdits(fixtureId);
                        InvokeReStreamStatusChange(ReStreamState.GameSuccess, fixtureId, message: "Successfully re-streamed game.");
                        _logger.Debug($"Re-streaming success for game: '{fixtureId}'");
                        InvokeGameReStreamState(fixtureId, "Success.");
                        reStreamSuccess = true;
                    }
                    else
                    {
                        InvokeReStreamStatusChange(ReStreamState.GameFailed, fixtureId, message: "Could not reset game in dwh. Re-stream for game failed.");
                        _logger.Warn($"Could not reset game in SE: {fixtureId}");
                    }
                }
                else
                {
                    InvokeReStreamStatusChange(ReStreamState.GameChecksFailed, fixtureId, message: $"Cannot be re-streamed: finalized: {fixtureStatus.IsFinalized}, is locked {fixtureStatus.IsLocked}");
                    _logger.Warn($"Game cannot be re-streamed, it is not finalized or locked: '{fixtureId}'");
                }
            }
            catch (Exception ex)
            {
                InvokeReStreamStatusChange(ReStreamState.GameFailed, fixtureId, message: "Cannot be re-streamed, something bad happened: " + ex.Message);
                _logger.Error(ex, $"Cannot be re-streamed.");
            }
            finally
            {
                // Runs on every path, including when the status check rejected the game or the
                // import threw before OpenExistingGame was reached.
                _gameLifecycleManager.CloseGame(fixtureId);
            }

            return reStreamSuccess;
        }

        private async Task<bool> ResetGame(string fixtureId, string seAkKey)
        {
            var resetHelper = new StatsEngineResetHelper(_environment, seAkKey);
            return await resetHelper.ResetMatch(fixtureId);
        }

        private void InvokeReStreamStatusChange(ReStreamState state, string fixtureId = null, string message = null)
        {
            ReStreamStatusChanged?.Invoke(this, new ReStreamStatusChangedEventArgs(fixtureId, state, message));
        }

        private void LiveStreamAggregator_LiveStreamProgressChanged(object sender, LiveStreamProgressChangedEventArgs e)
        {
            // Reports the unacknowledged backlog: LastMessageId 120 and LastAcknowledgedMessageId
            // 100 give "messages left: 20".
            ReStreamStatusChanged?.Invoke(this,new ReStreamStatusChangedEventArgs(e.FixtureId, ReStreamState.GameInProgressStatusUpdate,
                $"messages left: {e.LiveStreamProgress.LastMessageId - e.LiveStreamProgress.LastAcknowledgedMessageId}"));

        }

        /// <summary>
        /// Step descriptions share the GameInProgressStatusUpdate state with aggregator progress,
        /// so clients see both in the same status stream.
        /// </summary>
        private void InvokeGameReStreamState(string fixtureId, string message)
        {
            ReStreamStatusChanged?.Invoke(this, new ReStreamStatusChangedEventArgs(fixtureId, ReStreamState.GameInProgressStatusUpdate, message));
        }

        public void Dispose()
        {
            _cancellationToken?.Dispose();
            _liveStreamAggregator.LiveStreamProgressChanged -= LiveStreamAggregator_LiveStreamProgressChanged;
        }

        private bool IsLatestAppVersion()
        {
            var buildVersion = _applicationMetadata.VersionInfo.BuildVersion;
            if (buildVersion == new Version(999, 999, 999, 999))
            {
                return true;
            }

            // Blocks on the updater task; any exception from it surfaces wrapped in an
            // AggregateException and leaves ReStreamGames before Started is raised.
            var latestVersion = _autoUpdater.GetLatestVersion().Result.Version;
            return buildVersion == latestVersion;
        }
    }
}
