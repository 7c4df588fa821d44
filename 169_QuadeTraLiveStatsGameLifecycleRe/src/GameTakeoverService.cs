/*
 * Checks a fixture's remote status and, when it may be taken over, imports it and takes control
 * under the given stream key. The gates run in a fixed order: it must exist, it must not be
 * finalized, and it must be locked by another machine. Each refusal is logged as a warning with
 * the fixture id and thrown as its own GameTakeOverException subtype. After a successful import,
 * the local publisher publish status and data-platform subscriber status for the fixture are
 * deleted. If the import throws, those two records are left in place. The correlation id reaches
 * the remote calls in Guid's default string form.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public sealed class GameTakeoverService : IGameTakeoverService
{
    private readonly ILogger<GameTakeoverService> _logger;
    private readonly IRemoteFixtureService _remoteFixtureService;
    private readonly IRemotePublisherPublishStatusRepository _remotePublisherRepository;
    private readonly IDataPlatformSubscriberStatusRepository _dataPlatformSubscriberRepository;

    public GameTakeoverService(
        ILogger<GameTakeoverService> logger, 
        IRemoteFixtureService remoteFixtureService, 
        IRemotePublisherPublishStatusRepository remotePublisherRepository,
        IDataPlatformSubscriberStatusRepository dataPlatformSubscriberRepository)
    {
        _logger = logger;
        _remoteFixtureService = remoteFixtureService;
        _remotePublisherRepository = remotePublisherRepository;
        _dataPlatformSubscriberRepository = dataPlatformSubscriberRepository;
    }

    public async Task TakeOverGameAsync(
        string fixtureId, 
        string streamKey,
        Guid correlationId,
        CancellationToken cancellationToken)
    {
        // Validate Fixture
        var fixtureStatus = await _remoteFixtureService.GetFixtureStatus(fixtureId, correlationId.ToString(), cancellationToken);

        // Check if fixture exists
        if (!fixtureStatus.Exists)
        {
            _logger.LogWarning("[{fixtureId}] Game cannot be taken over - it does not exist.", fixtureId);
            throw new GameDoesNotExistException();
        }

        // Check if fixture is finalized
        if (fixtureStatus.IsFinalized)
        {
            _logger.LogWarning("[{fixtureId}] Game cannot be taken over - it is finalized.", fixtureId);
            throw new GameIsFinalizedException();
        }

        // Check if fixture is locked
        if (!fixtureStatus.IsLocked || fixtureStatus.IsLockedByThisMachine)
        {
            // Two cases end up here: an unlocked fixture, and one whose lock is held by this
            // machine. Only IsLocked true with IsLockedByThisMachine false passes. For example,
            // locked=true with byThisMachine=true is refused.
            _logger.LogWarning("[{fixtureId}] Game cannot be taken over - it is not locked by other machine.", fixtureId);
            throw new GameIsNotLockedException();
        }

        // Import Game and begin ownership
        await _remoteFixtureService.ImportAndTakeOverControl(fixtureId, streamKey, correlationId.ToString(), cancellationToken);

        // Delete local publish status
        _remotePublisherRepository.Delete(fixtureId);

        // Delete local data platform subscriber status
        _dataPlatformSubscriberRepository.Delete(fixtureId);
    }
}
