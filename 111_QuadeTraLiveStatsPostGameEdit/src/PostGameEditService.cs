/*
 * Loads a finalized remote fixture into local storage for post game editing, and later pushes the
 * edited fixture out to each configured target. Loading imports through the remote fixture service
 * with post-game-edit and finalization-check settings, then clears the fixture's stored remote
 * publisher status. Submitting runs four steps in a fixed order: remote data store, data platform
 * feed, remote data publisher feed, then live stream. Each step starts only after the previous one
 * finishes, and any exception is logged and rethrown, so the later steps are skipped. The publish
 * state handler decides for each feed whether its step runs, and it starts and stops that feed's
 * publishing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;
using QuadeTra.LiveStats.PostGameEdit.Exceptions;
using QuadeTra.LiveStats.PostGameEdit.Interfaces;
using Resource = QuadeTra.LiveStats.PostGameEdit.Properties.Resource;
namespace QuadeTra.LiveStats.PostGameEdit;

/// <summary>
/// Represents a service to import a remote game to db for post game edit
/// </summary>
public sealed class PostGameEditService : IPostGameEditService
{
    private readonly ILogger<IPostGameEditService> _logger;
    private readonly IRemoteFixtureService _remoteDataStoreService;
    private readonly IPublishStateHandler _publishStateHandler;
    private readonly IRemotePublisherPublishStatusRepository _remotePublisherRepository;
    /// <summary>
    /// Optional; when null, the remote data publisher step only logs and returns.
    /// </summary>
    private readonly IRemoteDataPublishServiceManager? _remoteDataPublishServiceManager;
    /// <summary>
    /// Optional; when null, the live stream step only logs and returns.
    /// </summary>
    private readonly ILiveStreamController? _liveStreamController;

    /// <summary>
    /// Initializes an instance of <see cref="PostGameEditService"/>
    /// </summary>
    public PostGameEditService(
        ILogger<PostGameEditService> logger,
        IRemoteFixtureService remoteDataStoreService,
        IPublishStateHandler publishStateHandler,
        IRemotePublisherPublishStatusRepository remotePublisherRepository,
        IRemoteDataPublishServiceManager? remoteDataPublishServiceManager,
        ILiveStreamController? liveStreamController)
    {
        _logger = logger;
        _remoteDataStoreService = remoteDataStoreService;
        _remotePublisherRepository = remotePublisherRepository;
        _remoteDataPublishServiceManager = remoteDataPublishServiceManager;
        _publishStateHandler = publishStateHandler;
        _liveStreamController = liveStreamController;
    }

    /// <inheritdoc />
    public async Task LoadRemoteGame(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            var importFixtureSettings = new ImportFixtureSettings()
            {
                IsPostGameEdit = true,
                ValidateFinalizationBeforeImport = true
            };
            // The settings mark the import as a post game edit and ask for a finalization check
            // before importing.
            await _remoteDataStoreService.ImportFixture(fixtureId, importFixtureSettings, correlationId, cancellationToken);
            // Runs only after the import succeeds, so a failed import leaves the stored publisher
            // status in place; SubmitRemoteDataPublisher later reads this status to seed its
            // completion flags.
            _remotePublisherRepository.Delete(fixtureId);        
        }
        catch (Exception e)
        {
            // Logged with the fixture id and rethrown unchanged, so callers still receive the
            // original exception.
            _logger.LogError(e, "[{fixtureId}] Could not load game for post game edit.", fixtureId);
            throw;
        }
    }

    /// <inheritdoc />
    public async Task LoadRemoteGame(string fixtureId, string streamKey, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            var importFixtureSettings = new ImportFixtureSettings()
            {
                IsPostGameEdit = true,
                ValidateFinalizationBeforeImport = true
            };
            // Same flow as the overload above, except the import is also keyed by the stream key.
            await _remoteDataStoreService.ImportFixture(fixtureId, streamKey, importFixtureSettings, correlationId, cancellationToken);
            _remotePublisherRepository.Delete(fixtureId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Could not load game for post game edit.", fixtureId);
            throw;
        }
    }

    /// <inheritdoc />
    public async Task SubmitPostGameEdit(string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
    {
        try
        {
            // The remote data store goes first; an exception from any step stops the steps after
            // it.
            await SubmitRemoteDataStore(fixtureId, correlationId, cancellationToken);
            await SubmitDataPlatform(fixtureId, cancellationToken);
            await SubmitRemoteDataPublisher(fixtureId, cancellationToken);
            await SubmitLiveStream(fixtureId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Could not submit post game edit.", fixtureId);
            throw;
        }
    }

    private async Task SubmitRemoteDataStore(string fixtureId, string? correlationId, CancellationToken cancellationToken)
    {
        await _remoteDataStoreService.SubmitPostGameEdit(fixtureId, correlationId, cancellationToken).ConfigureAwait(false);
    }

    private async Task SubmitDataPlatform(string fixtureId, CancellationToken cancellationToken)
    {
        // The handler's IsCovered flag gates this feed; when the feed is not covered, no scheduler
        // is started.
        if (!_publishStateHandler.GetPublishState(fixtureId, FeedType.DataPlatform).IsCovered)
        {
            _logger.LogInformation("[{fixtureId}] Data platform post game edit is not enabled.", fixtureId);
            return;
        }

        try
        {
            // The scheduler starts before polling, and the finally block stops it whether the loop
            // ends by completion, cancellation or an exception.
            _publishStateHandler.StartPublishScheduler(fixtureId, FeedType.DataPlatform);
            // Polls once a second. The timer is never disposed here, so the loop ends only at the
            // break or when a cancelled token makes WaitForNextTickAsync throw
            // OperationCanceledException.
            var timer = new PeriodicTimer(TimeSpan.FromSeconds(1));
            PublishProgressState? publishState;
            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                publishState = _publishStateHandler.GetPublishProgressState(fixtureId, FeedType.DataPlatform);
                // Both sequence numbers must be non-zero and equal. For example, registered 42 and
                // published 42 ends the wait, while 42 and 40 keeps polling. With 0 and 0 it also
                // keeps polling, so a feed that never registers a message waits until cancelled.
                if (publishState.LastRegisteredMessageSequenceNo != 0 &&
                    publishState.LastPublishedMessageSequenceNo != 0 &&
                    publishState.LastPublishedMessageSequenceNo == publishState.LastRegisteredMessageSequenceNo)
                    break;
            }
        }
        finally
        {
            _publishStateHandler.StopPublish(fixtureId, FeedType.DataPlatform);
        }
    }

    private async Task SubmitRemoteDataPublisher(string fixtureId, CancellationToken cancellationToken)
    {
        // Needs both a publish service manager and a covered publish state.
        if (_remoteDataPublishServiceManager == null ||
            !_publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsCovered)
        {
            _logger.LogInformation("[{fixtureId}] Remote data publisher post game edit is not enabled.", fixtureId);
            return;
        }

        var remotePublisherPublishStatus = _remotePublisherRepository.Get(fixtureId);
        // Each flag starts true only when a stored status exists with a published sequence number
        // of 0. A missing status (for example, cleared by LoadRemoteGame) or a non-zero number
        // starts it false, so the wait depends on status change events.
        var allRemoteDataPublisherMessagesAreSent = remotePublisherPublishStatus?.LastPublishedMessageSequenceNo == 0;
        var allRemoteDataPublisherEventsAreSent = remotePublisherPublishStatus?.LastPublishedEventSequenceNo == 0;
        // Subscribed before the scheduler starts, so early status changes reach the flags. Each
        // event sets its type's flag from the sequence numbers: registered 10 and published 10
        // sets it true, 10 and 7 sets it false. Any other data type throws inside the handler.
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
                    throw new ArgumentOutOfRangeException("Type");
            }
        };
        _publishStateHandler.StartPublishScheduler(fixtureId, FeedType.RemoteDataPublisher);
        try
        {
            await Task.Run(async () =>
            {
                // Checks the two captured flags every 100 ms and finishes once both are true. A
                // cancelled token makes Task.Delay throw, which ends the wait and passes through
                // the finally.
                while (!allRemoteDataPublisherMessagesAreSent || !allRemoteDataPublisherEventsAreSent)
                {
                    await Task.Delay(100, cancellationToken);
                }
            }, cancellationToken);
        }
        finally
        {
            // Stopped even when the wait is cancelled or fails.
            _publishStateHandler.StopPublish(fixtureId, FeedType.RemoteDataPublisher);
        }
    }

    private async Task SubmitLiveStream(string fixtureId)
    {
        // Needs both a controller and a covered publish state; otherwise the step only logs and
        // returns.
        if (_liveStreamController == null || !_publishStateHandler.GetPublishState(fixtureId, FeedType.LiveStream).IsCovered)
        {
            _logger.LogInformation("[{fixtureId}] LiveStream post game edit is not enabled.", fixtureId);
            return;
        }
        
        // A submission the controller reports as already running aborts this call. The exception
        // message is formatted from a resource string with the fixture id. By this point, the
        // three earlier steps have already completed.
        if (_liveStreamController.IsSubmitPostGameEditsInProgress)
        {
            throw new PostGameEditInProgressException(string.Format(Resource.Error_PostGameEditIsCurrentlyInProgressFor, fixtureId));
        }

        await _liveStreamController.SubmitPostGameEdits(fixtureId).ConfigureAwait(false);
    }
}
