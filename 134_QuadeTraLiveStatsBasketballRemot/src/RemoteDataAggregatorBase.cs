using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using MatchState.Platform.Ingestion.Contracts.Basketball;
using RemoteDataType = QuadeTra.LiveStats.RemoteData.Publisher.Models.RemoteDataType;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher;

/// <summary>
/// Shared base for publishing aggregators: resolves publish state per fixture and keeps the
/// repository's last published sequence number in step with the remote publisher.
/// </summary>
public class RemoteDataAggregatorBase : ReadModelAggregatorBase<RemoteDataValue>, IDisposable
{
    private readonly IPublishStateHandler _publishStateHandler;
    private readonly IRemoteDataPublishServiceManager _remoteDataPublishServiceManager;
    private readonly IRemotePublisherPublishStatusRepository _remotePublisherRepository;
    protected readonly IPublishingFixtureIdHelper PublishingFixtureIdHelper;

    /// <summary>
    /// The aggregated value is rebuilt on bootstrap, so sequence numbers are regenerated from the
    /// replayed events rather than loaded.
    /// </summary>
    protected override bool RecreateAggregatedValueOnBootstrap => true;

    protected RemoteDataAggregatorBase(
        IPublishStateHandler publishStateHandler,
        IRemoteDataPublishServiceManager remoteDataPublishServiceManager,
        IRemotePublisherPublishStatusRepository remotePublisherRepository,
        IPublishingFixtureIdHelper fixtureIdHelper,
        IEventStreamSubscriber eventStreamSubscriber)
        : base(eventStreamSubscriber)
    {
        _publishStateHandler = publishStateHandler;
        _remoteDataPublishServiceManager = remoteDataPublishServiceManager;
        _remotePublisherRepository = remotePublisherRepository;
        PublishingFixtureIdHelper = fixtureIdHelper;

        // Unsubscribed in Dispose; an instance that is never disposed stays referenced by the
        // service manager and keeps receiving status changes.
        _remoteDataPublishServiceManager.PublishStatusChanged += RemoteDataPublishServiceManagerOnPublishStatusChanged;
    }

    protected bool IsPublishable(string fixtureId) => _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsCovered;
    private bool IsPostGameEdit(string fixtureId) => _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsPostGameEdit;
    private bool IsReStreaming(string fixtureId) => _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsReStreaming;
    private bool IsGameTakeover(string fixtureId) => _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsGameTakeover;

    /// <summary>
    /// The unified envelope repeats the fixture id and sequence number from the message, so these
    /// must be set on the message before this call.
    /// </summary>
    protected void SendMessage(BasketballEvent message)
    {
        _remoteDataPublishServiceManager.Write(message.FixtureId, new UnifiedEvent
        {
            FixtureId = message.FixtureId,
            SequenceNumber = message.Audit.SequenceNumber,
            CorrelationId = message.CorrelationId,
            Value = message
        });
    }
    
    private void RemoteDataPublishServiceManagerOnPublishStatusChanged(object? sender, PublishStatusChangedEventArgs e)
    {
        // IMPORTANT: This specific instance of IPublishingFixtureIdHelper has been hardwired to the feed
        // type FeedType.RemoteDataPublisher to transform a *publishing fixture ID* to an *original fixture ID*.
        // This is fine because:
        // 1. A publishing fixture ID is only used for RemoteData.Publisher. Within the context of this
        //    RemoteDataAggregatorBase instance, the PublishStatusChanged event is the only entry point where
        //    a publishing fixture ID is made known.
        // 2. The publishing fixture ID has no prefix for feed types LiveStats/LiveStatsPS/LiveStatsLeftyFlip.
        var fixtureId = PublishingFixtureIdHelper.GetOriginalFixtureId(e.FixtureId);
        // Only match state progress is stored; any other type throws, which surfaces in the
        // publisher raising the event.
        if (e.Type != RemoteDataType.Message)
        {
            throw new ArgumentOutOfRangeException(nameof(e.Type), e.Type, "Type is out of range.");
        }
        
        // The conversion to the original fixture id happens before this, so the status is stored
        // under the same key that AfterRebootstrap reads.
        StoreLastPublishedSequenceNo(fixtureId, x => x.LastPublishedMessageSequenceNo = e.LastPublishedSequenceNo);
    }

    private void StoreLastPublishedSequenceNo(string fixtureId, Action<RemotePublisherPublishStatus> setLastPublishedSequenceNo)
    {
        // Creates the status on first report, so the first acknowledgement for a fixture needs no
        // prior record.
        var value = _remotePublisherRepository.Get(fixtureId) ?? new RemotePublisherPublishStatus { FixtureId = fixtureId };
        setLastPublishedSequenceNo(value);
        
        _remotePublisherRepository.Store(value);
    }

    protected override RemoteDataValue CreateAggregatedValue(string fixtureId) => new(fixtureId);

    protected override void AfterRebootstrap(string fixtureId, RemoteDataValue aggregatedValue)
    {
        // Fixtures that are not covered get no stored status.
        if (!IsPublishable(fixtureId))
        {
            return;
        }
        
        // While re-streaming no status is seeded.
        if (IsReStreaming(fixtureId))
        {
            return;
        }
        
        // Store the last published sequence no. in the repository:
        // 1. For post game edits
        // 2. For game takeovers (i.e. post game edits), preventing breaking changes when deploying RDP
        //    version 8.47.0 without there being a stored status for the game.

        if (IsPostGameEdit(fixtureId) || IsGameTakeover(fixtureId))
        {
            // An existing status is never overwritten here; it is only updated through publish
            // status changes.
            var status = _remotePublisherRepository.Get(fixtureId);
            if (status != null)
            {
                return;
            }

            // Progress is looked up by publishing fixture id but stored under the original fixture
            // id.
            var publishingFixtureId = PublishingFixtureIdHelper.GetPublishingFixtureId(fixtureId);
            var progress = _remoteDataPublishServiceManager.GetRemoteDataPublisherProgress(publishingFixtureId, RemoteDataType.Message);
            
            // With no reported progress the sequence starts from 0, meaning nothing acknowledged.
            status = new RemotePublisherPublishStatus
            {
                FixtureId = fixtureId,
                LastPublishedMessageSequenceNo = progress?.LastAcknowledgedSequenceNumber ?? 0
            };
            _remotePublisherRepository.Store(status);
        }
    }
    
    public virtual void Dispose() 
    {
        _remoteDataPublishServiceManager.PublishStatusChanged -= RemoteDataPublishServiceManagerOnPublishStatusChanged;
    }
}
