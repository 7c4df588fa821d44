/*
 * Keeps a per-fixture RemoteDataValue read model, forwards messages to the remote data publish
 * service manager, and records each fixture's last published message sequence number in a status
 * repository. The constructor subscribes to the manager's PublishStatusChanged event. On each
 * status change, the fixture's status record is loaded or created, its message sequence number is
 * set, and the record is stored. After a rebootstrap, a covered fixture in post-game edit or game
 * takeover that has no status record gets one, seeded from the publisher's last acknowledged
 * sequence number. Dispose detaches the event handler.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher;

public class RemoteDataAggregatorBase : ReadModelAggregatorBase<RemoteDataValue>, IDisposable
{
    private readonly IRemoteDataPublishServiceManager _remoteDataPublishServiceManager;
    private readonly IRemotePublisherPublishStatusRepository _remotePublisherRepository;
    private readonly IPublishStateHandler _publishStateHandler;

    protected RemoteDataAggregatorBase(
        IPublishStateHandler publishStateHandler,
        IRemoteDataPublishServiceManager remoteDataPublishServiceManager,
        IRemotePublisherPublishStatusRepository remotePublisherRepository,
        IEventStreamSubscriber eventStreamSubscriber)
        : base(eventStreamSubscriber, 0)
    {
        _publishStateHandler = publishStateHandler;
        _remoteDataPublishServiceManager = remoteDataPublishServiceManager;
        _remotePublisherRepository = remotePublisherRepository;

        // The manager holds a reference to this instance through this handler until Dispose
        // removes it.
        _remoteDataPublishServiceManager.PublishStatusChanged += RemoteDataPublishServiceManagerOnPublishStatusChanged;
    }

    protected bool IsPublishable(string fixtureId)
    {
        // Each check queries the handler again for the RemoteDataPublisher feed, so results
        // reflect the current state rather than a cached one.
        return _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsCovered;
    }

    protected bool IsPostGameEdit(string fixtureId)
    {
        return _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsPostGameEdit;
    }

    protected bool IsGameTakeover(string fixtureId)
    {
        return _publishStateHandler.GetPublishState(fixtureId, FeedType.RemoteDataPublisher).IsGameTakeover;
    }

    protected void SendMessages(string fixtureId, IEnumerable<IMessage> messages)
    {
        // Messages are written one at a time in enumeration order. If Write throws, the rest of
        // the sequence is not written.
        foreach (var message in messages)
        {
            _remoteDataPublishServiceManager.Write(fixtureId, message);
        }
    }

    private void RemoteDataPublishServiceManagerOnPublishStatusChanged(object sender, PublishStatusChangedEventArgs e)
    {
        // Only message progress is tracked. Any other type throws from inside the event handler,
        // back to whoever raised the event.
        switch (e.Type)
        {
            case RemoteDataType.Message:
                StoreLastPublishedSequenceNo(e.FixtureId, x => x.LastPublishedMessageSequenceNo = e.LastPublishedSequenceNo);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(e.Type), e.Type, "Type is out of range.");
        }
    }
    
    private void StoreLastPublishedSequenceNo(string fixtureId, Action<RemotePublisherPublishStatus> setLastPublishedSequenceNo)
    {
        var remotePublisherPublishStatus = _remotePublisherRepository.Get(fixtureId);
        // A new record starts with only FixtureId set, and the delegate then fills in the sequence
        // number before it is stored.
        if (remotePublisherPublishStatus == null)
        {
            remotePublisherPublishStatus = new RemotePublisherPublishStatus
            {
                FixtureId = fixtureId,
            };
        }

        // The delegate mutates the record in place, so the same object is what gets stored.
        setLastPublishedSequenceNo(remotePublisherPublishStatus);

        _remotePublisherRepository.Store(remotePublisherPublishStatus);
    }

    protected override RemoteDataValue CreateAggregatedValue(string fixtureId)
    {
        return new RemoteDataValue(fixtureId);
    }

    protected override void AfterRebootstrap(string fixtureId, RemoteDataValue aggregatedValue)
    {
        if (!IsPublishable(fixtureId))
            return;

        // Ordinary live coverage skips seeding and relies only on status-change events.
        if (IsPostGameEdit(fixtureId) || IsGameTakeover(fixtureId))
        {
            var publishStatus = _remotePublisherRepository.Get(fixtureId);
            // An existing record is left untouched, so locally recorded progress is never
            // overwritten by the publisher's acknowledgement.
            if (publishStatus != null)
                return;

            var publisherProgress = _remoteDataPublishServiceManager.GetRemoteDataPublisherProgress(fixtureId, RemoteDataType.Message);

            publishStatus = new RemotePublisherPublishStatus
            {
                FixtureId = fixtureId,
                LastPublishedMessageSequenceNo = publisherProgress?.LastAcknowledgedSequenceNumber ?? 0
            };
            _remotePublisherRepository.Store(publishStatus);
        }
    }

    public virtual void Dispose()
    {
        // Detaching here lets the manager stop referencing and calling this aggregator.
        _remoteDataPublishServiceManager.PublishStatusChanged -= RemoteDataPublishServiceManagerOnPublishStatusChanged;
    }
}
