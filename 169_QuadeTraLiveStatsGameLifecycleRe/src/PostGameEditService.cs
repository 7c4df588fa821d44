/*
 * Loads finished games for post-game editing and pushes the edits back out. Loading imports the
 * fixture with post-game-edit settings and then clears the stored remote publisher status.
 * Submitting runs four steps in strict sequence: the remote data store, the data platform feed,
 * the remote data publisher feed and the live stream. A feed is skipped when its dependency is
 * null or when the publish state handler reports it as not covered. Each feed that runs starts its
 * publish scheduler, waits until everything registered has been published, and then stops
 * publishing. A failure or cancellation in any step is logged and rethrown, and the later steps do
 * not run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;
using QuadeTra.LiveStats.GameLifecycle.Remote.Properties;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteData.Publisher;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public sealed class PostGameEditService : IPostGameEditService
{
    /// <summary>
    /// The constructor's ILogger&lt;PostGameEditService&gt; fits this field because
    /// ILogger&lt;T&gt; is covariant in its category type.
    /// </summary>
    private readonly ILogger<IPostGameEditService> _logger;
    private readonly ILocalGameRepository _localGameRepository;
    private readonly IRemoteFixtureService _remoteDataStoreService;
    private readonly IPublishStateHandler _publishStateHandler;
    private readonly IRemotePublisherPublishStatusRepository _remotePublisherRepository;
    private readonly IRemoteDataPublishServiceManager _remoteDataPublishServiceManager;
    private readonly ILiveStreamController _liveStreamController;

    public PostGameEditService(
        ILogger<PostGameEditService> logger,
        ILocalGameRepository localGameRepository,
        IRemoteFixtureService remoteDataStoreService,
        IPublishStateHandler publishStateHandler,
        IRemotePublisherPublishStatusRepository remotePublisherRepository,
        IRemoteDataPublishServiceManager remoteDataPublishServiceManager,
        ILiveStreamController liveStreamController)
    {
        _logger = logger;
        _localGameRepository = localGameRepository;
        _remoteDataStoreService = remoteDataStoreService;
        _remotePublisherRepository = remotePublisherRepository;
        _remoteDataPublishServiceManager = remoteDataPublishServiceManager;
        _publishStateHandler = publishStateHandler;
        _liveStreamController = liveStreamController;
    }

    public async Task LoadRemoteGame(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // Only whether this is null is used: a local copy turns a remote not-found into a
            // successful load.
            var localGame = _localGameRepository.Get(fixtureId);

            var settings = new ImportFixtureSettings
            {
                IsPostGameEdit = true,
                ValidateFinalizationBeforeImport = true,

                // Loading succeeds even if the game is not found remotely when it exists locally.
                SucceedIfGameNotFound = localGame != null,
            };

            await _remoteDataStoreService.ImportFixture(fixtureId, settings, correlationId, cancellationToken);
            // Runs only when the import did not throw, so a failed load leaves the stored publish
            // status as it was.
            _remotePublisherRepository.Delete(fixtureId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "[{fixtureId}] Could not load game for post game edit.", fixtureId);
            throw;
        }
    }

    /// <summary>
    /// Identical to the overload above, except that it forwards the stream key to ImportFixture.
    /// </summary>
    public async Task LoadRemoteGame(string fixtureId, string streamKey, string correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            var localGame = _localGameRepository.Get(fixtureId);

            var settings = new ImportFixtureSettings
            {
                IsPostGameEdit = true,
                ValidateFinalizationBeforeImport = true,

                // Loading succeeds even if the game is not found remotely when it exists locally.
                SucceedIfGameNotFound = localGame != null,
            };

            await _remoteDataStoreService.ImportFixture(fixtureId, streamKey, settings, correlationId, cancellationToken);
            _remotePublisherRepository.Delete(fixtureId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "[{fixtureId}] Could not load game for post game edit.", fixtureId);
            throw;
        }
    }

    /// <summary>
    /// The remote data store is submitted first. If a later feed wait is cancelled or throws, the
    /// store submission has already happened, but the remaining feeds are not attempted.
    /// </summary>
    public async Task SubmitPostGameEdit(string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            await SubmitRemoteDataStore(fixtureId, correlationId, cancellationToken);
            await SubmitDataPlatform(fixtureId, cancellationToken);
            await SubmitRemoteDataPublisher(fixtureId, cancellationToken);
            await SubmitLiveStream(fixtureId);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "[{fixtureId}] Could not submit post game edit.", fixtureId);
            throw;
        }
    }

    private async Task SubmitRemoteDataStore(string fixtureId, string correlationId, CancellationToken cancellationToken)
    {
        await _remoteDataStoreService.SubmitPostGameEdit(fixtureId, correlationId, cancellationToken).ConfigureAwait(false);
    }

    private async Task SubmitDataPlatform(string fixtureId, CancellationToken cancellationToken)
    {
        var publishHandlerState = _publishStateHandler.GetPublishState(fixtureId, FeedType.DataPlatform);

        // IsCovered false means this fixture has no data platform publishing, so the whole wait is
        // skipped.
        if (!publishHandlerState.IsCovered)
        {
            _logger.LogInformation("[{fixtureId}] Data platform post game edit is not enabled.", fixtureId);
            return;
        }

        // Trigger - Wait for DataPlatform publishes to finish
        try
        {
            _publishStateHandler.StartPublishScheduler(fixtureId, FeedType.DataPlatform);

            // Wait until DataPlatform publish is finished, we want nothing queued on this publisher.
            var timer = new PeriodicTimer(TimeSpan.FromSeconds(1));
            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                var p = _publishStateHandler.GetPublishProgressState(fixtureId, FeedType.DataPlatform);
                // Both numbers must be nonzero and equal. For example, registered 42 with
                // published 40 keeps waiting, and 42/42 exits. A reading of 0/0 keeps waiting, so
                // an empty progress state is not treated as finished.
                if (p.LastRegisteredMessageSequenceNo != 0 && 
                    p.LastPublishedMessageSequenceNo != 0 && 
                    p.LastPublishedMessageSequenceNo == p.LastRegisteredMessageSequenceNo)
                {
                    break;
                }
            }
        }
        finally
        {
            // Runs on success, cancellation or error, so the scheduler started above is always
            // stopped.
            _publishStateHandler.StopPublish(fixtureId, FeedType.DataPlatform);
        }
    }

    private async Task SubmitRemoteDataPublisher(string fixtureId, CancellationToken cancellationToken)
    {
        if (_remoteDataPublishServiceManager == null)
        {
            _logger.LogInformation("[{fixtureId}] Remote data publisher post game edit is not enabled.", fixtureId);
            return;
        }

        var publishHandlerState = _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher);

        if (!publishHandlerState.IsCovered)
        {
            _logger.LogInformation("[{fixtureId}] Remote data publisher post game edit is not enabled.", fixtureId);
            return;
        }

        var publishStatus = _remotePublisherRepository.Get(fixtureId);

        // With no stored status, the null-conditional comparison is false, so both flags start
        // false and the method waits for status events. A stored value of 0 marks that stream as
        // already sent.
        var allRemoteDataPublisherMessagesAreSent = publishStatus?.LastPublishedMessageSequenceNo == 0;
        var allRemoteDataPublisherEventsAreSent = publishStatus?.LastPublishedEventSequenceNo == 0;

        // The handler is attached before the scheduler starts, so a status change raised as soon
        // as publishing begins is not missed. Each event type sets only its own flag. For example,
        // Event with registered 17 and published 17 sets the events flag true.
        _remoteDataPublishServiceManager.PublishStatusChanged += (_, args) =>
        {
            switch (args.Type)
            {
                case RemoteDataType.Event:
                    allRemoteDataPublisherEventsAreSent = args.LastRegisteredSequenceNo == args.LastPublishedSequenceNo;
                    break;
                case RemoteDataType.Message:
                    allRemoteDataPublisherMessagesAreSent = args.LastRegisteredSequenceNo == args.LastPublishedSequenceNo;
                    break;
                default:
                    // Any other data type throws inside the handler, in whatever code raises
                    // PublishStatusChanged, not in this method's wait.
                    throw new ArgumentOutOfRangeException("Type");
            }
        };

        _publishStateHandler.StartPublishScheduler(fixtureId, FeedType.RemoteDataPublisher);

        // Polls every 100 ms until both messages and events are fully sent. StopPublish in the
        // finally runs even when the wait is cancelled.
        try
        {
            await Task.Run(async () =>
            {
                // Both flags must be true at the same time. A later event reporting registered
                // above published flips its flag back to false and keeps the loop going.
                while (!(allRemoteDataPublisherMessagesAreSent && allRemoteDataPublisherEventsAreSent))
                {
                    await Task.Delay(100, cancellationToken);
                }
            }, cancellationToken);
        }
        finally
        {
            _publishStateHandler.StopPublish(fixtureId, FeedType.RemoteDataPublisher);
        }
    }

    private async Task SubmitLiveStream(string fixtureId)
    {
        if (_liveStreamController == null)
        {
            _logger.LogInformation("[{fixtureId}] LiveStream post game edit is not enabled.", fixtureId);
            return;
        }

        var publishHandlerState = _publishStateHandler.GetPublishState(fixtureId, FeedType.LiveStream);

        if (!publishHandlerState.IsCovered)
        {
            _logger.LogInformation("[{fixtureId}] LiveStream post game edit is not enabled.", fixtureId);
            return;
        }

        // A submission that is already running is refused with an exception rather than started a
        // second time.
        if (_liveStreamController.IsSubmitPostGameEditsInProgress)
        {
            throw new PostGameEditInProgressException(string.Format(Properties.Resource.Error_PostGameEditIsCurrentlyInProgressFor, fixtureId));
        }

        // No cancellation token is passed, so this last step cannot be cancelled by the caller's
        // token.
        await _liveStreamController.SubmitPostGameEdits(fixtureId).ConfigureAwait(false);
    }
}
