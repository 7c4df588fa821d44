/*
 * Runs the post-game steps when a game's match state becomes Completed. For a remote game with
 * uploading enabled, it generates and stores a score sheet report. Otherwise it goes straight to
 * clearing signatures. In the upload path, signatures are cleared only when the report storage
 * state event reports Success or Failed, so the two event subscriptions made in the constructor
 * work as a pair. Dispose must be called to detach both handlers.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.LiveStats.ReportingStorage.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.ReportingStorage.Extensions;

namespace QuadeTra.LiveStats.Basketball.ProcessManagers.Coordinators
{
    /// <summary>
    /// Reacts to a game reaching Completed (finalized) by uploading the final report and clearing officials'
    /// signatures, each step switchable by settings.
    /// </summary>
    public sealed class GameFinalizationCoordinator : ICoordinator, IDisposable
    {
        private readonly IGameStateAggregator _gameStateAggregator;
        private readonly IGameSignatureService _gameSignatureService;
        private readonly IReportsStorageService _reportsStorageService;
        private readonly ILocalGameRepository _localGameRepository;
        private readonly IReportsStorageStateService _reportsStorageStateService;
        private readonly ILogger<GameFinalizationCoordinator> _logger;
        /// <summary>
        /// Only Value is read, at each use; its two flags decide whether the upload and the
        /// signature clearing run.
        /// </summary>
        private readonly IOptions<GameFinalizationCoordinatorSettings> _options;

        public GameFinalizationCoordinator(
            IGameStateAggregator gameStateAggregator,
            IGameSignatureService gameSignatureService,
            IReportsStorageService reportsStorageService,
            ILocalGameRepository localGameRepository,
            IReportsStorageStateService reportsStorageStateService,
            ILogger<GameFinalizationCoordinator> logger,
            IOptions<GameFinalizationCoordinatorSettings> options)
        {
            _gameStateAggregator = gameStateAggregator;
            _gameSignatureService = gameSignatureService;
            _reportsStorageService = reportsStorageService;
            _localGameRepository = localGameRepository;
            _reportsStorageStateService = reportsStorageStateService;
            _logger = logger;
            _options = options;

            // Both subscriptions hold this instance until Dispose removes them; without the second
            // one, signatures of remote games taking the upload path would never be cleared.
            _gameStateAggregator.OnMatchStateChanged += OnMatchStateChanged;
            _reportsStorageStateService.StorageStateChanged += OnReportStorageStateChanged;
        }

        public async Task ExecuteAsync(string fixtureId, Guid correlationId)
        {
            _logger.LogInformation("[{fixtureId}] Initiating post-finalization sequence", fixtureId);

            // A game missing from the local repository counts as not remote, so it takes the else
            // branch and only has its signatures cleared.
            if (_options.Value.IsReportUploadEnabled && IsRemoteKind(fixtureId))
            {
                try
                {
                    // Signatures are not cleared in this branch; that waits for
                    // OnReportStorageStateChanged to see a final status.
                    await _reportsStorageService.GenerateAndStoreReport(fixtureId,
                        ReportType.ScoreSheet.GetName(),
                        correlationId, CancellationToken.None);
                }
                catch (Exception e)
                {
                    // The failure is logged and not rethrown, so the task returned to the caller
                    // still completes normally.
                    _logger.LogError(e, "[{fixtureId}] Post-finalization sequence: report upload failed", fixtureId);
                }
            }
            else
            {
                _logger.LogInformation( "[{fixtureId}] Post-finalization sequence: Report upload skipped. Game is not remote or uploading is disabled.", fixtureId );
                ClearSignatures(fixtureId);
            }
        }

        public void Dispose()
        {
            _gameStateAggregator.OnMatchStateChanged -= OnMatchStateChanged;
            _reportsStorageStateService.StorageStateChanged -= OnReportStorageStateChanged;
        }

        private void OnReportStorageStateChanged(object? sender, ReportStorageStateEventArgs e)
        {
            // Only these two final statuses lead to clearing and other statuses are ignored, so
            // clearing follows the upload whether it succeeded or failed.
            if (e.Status is ReportStorageStatus.Success or ReportStorageStatus.Failed)
            {
                ClearSignatures(e.FixtureId);
            }
        }

        private void OnMatchStateChanged(object? sender, MatchStateChangedEventArgs e)
        {
            if (e.MatchState != MatchStateDto.Completed)
            {
                return;
            }

            // The sequence runs on the thread pool without being awaited, so the aggregator
            // raising the event is not held up by the upload and this handler returns before the
            // sequence finishes.
            Task.Run(async () =>
            {
                await ExecuteAsync(e.FixtureId, e.CorrelationId);
            });
        }

        private bool IsRemoteKind(string fixtureId)
        {
            var game = _localGameRepository.Get(fixtureId);
            if (game is null)
            {
                return false;
            }

            return game.IsRemoteKind();
        }

        private void ClearSignatures(string fixtureId)
        {
            // When clearing is disabled, a log entry is still written, so each run records what
            // was decided.
            if (_options.Value.IsSignaturesCleardownEnabled)
            {
                _gameSignatureService.ClearAllSignatures(fixtureId);
                _logger.LogInformation("[{fixtureId}] Post-finalization sequence: Signatures cleared.", fixtureId);
            }
            else
            {
                _logger.LogInformation(
                    "[{fixtureId}] Post-finalization sequence: Clearing signatures skipped. Disabled by configuration.",
                    fixtureId);
            }
        }
    }


    public sealed record GameFinalizationCoordinatorSettings
    {
        public required bool IsReportUploadEnabled { get; init; }

        public required bool IsSignaturesCleardownEnabled { get; init; }
    }
}
