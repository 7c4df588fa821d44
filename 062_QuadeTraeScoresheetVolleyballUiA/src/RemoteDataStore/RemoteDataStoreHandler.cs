/*
 * Wraps the remote fixture service for the volleyball UI. Reading a status converts both the
 * status and its metadata into this project's models. Taking control checks existence, then
 * finalization, then lock ownership, throwing a specific exception at the first check that fails.
 * It then imports the game and notifies existing-game listeners.
 */
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Exceptions;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore;

public class RemoteDataStoreHandler : IRemoteDataStoreHandler
{
    private readonly ILogger<RemoteDataStoreHandler> _logger;
    private readonly IExistingGamesNotifier _existingGamesNotifier;
    private readonly IRemoteFixtureService _remoteFixtureService;

    public RemoteDataStoreHandler(
        ILogger<RemoteDataStoreHandler> logger,
        IRemoteFixtureService remoteFixtureService,
        IExistingGamesNotifier existingGamesNotifier)
    {
        _logger = logger;
        _remoteFixtureService = remoteFixtureService;
        _existingGamesNotifier = existingGamesNotifier;
    }

    public async Task<Models.RemoteGameStatus> GetRemoteGameStatus(
        string fixtureId,
        Guid correlationId,
        CancellationToken cancellationToken = default)
    {
        var status = await _remoteFixtureService
            .GetFixtureStatus(fixtureId, correlationId.ToString(), cancellationToken);

        // The unqualified FixtureMetadata comes from the imported remote-storage models namespace.
        // The Models. prefix below means this project's RemoteDataStore.Models, so metadata is
        // read in one shape and translated into the other.
        var metadata = status.GetMetadata<FixtureMetadata>();
        var gameStatus = status.Translate<Models.RemoteGameStatus>();
        // Metadata is assigned separately after the status itself has been translated.
        gameStatus.Metadata = metadata.Translate<Models.FixtureMetadata>();

        return gameStatus;
    }

    public async Task TakeGameControl(string fixtureId, Guid correlationId, CancellationToken cancellationToken = default)
    {
        var status = await _remoteFixtureService
            .GetFixtureStatus(fixtureId, correlationId.ToString(), cancellationToken)
            .ConfigureAwait(false);

        // The order matters: a missing game is rejected before finalization is checked, and a
        // finalized game before its lock is checked, so each refusal reports the most basic
        // reason.
        if (!status.Exists)
        {
            _logger.LogWarning(
                "[{fixtureId}] Game cannot be taken over - it does not exist.",
                fixtureId);

            throw new GameDoesNotExistException();
        }

        if (status.IsFinalized)
        {
            _logger.LogWarning(
                "[{fixtureId}] Game cannot be taken over - it is finalized.",
                fixtureId);

            throw new GameIsFinalizedException();
        }

        // Takeover proceeds only when another machine holds the lock. An unlocked game, or one
        // already locked by this machine, both throw GameIsNotLockedException.
        if (!status.IsLocked || status.IsLockedByThisMachine)
        {
            _logger.LogWarning(
                "[{fixtureId}] Game cannot be taken over - it is not locked by other machine.",
                fixtureId);

            throw new GameIsNotLockedException();
        }

        await _remoteFixtureService
            .ImportAndTakeOverControl(fixtureId, fixtureId, correlationId.ToString(), cancellationToken)
            .ConfigureAwait(false);

        // Listeners are told only after the import completes, so any exception above skips the
        // notification.
        _existingGamesNotifier.NotifyGamesUpdated();
    }
}
