/*
 * Keeps per-fixture progress in two repositories: the last published sequence number on the
 * publisher side, and the last subscribed message id, as a string and as raw bytes, on the
 * subscriber side. Each store method reads the fixture's record, creates one if none exists,
 * overwrites the fields and writes it back. Read methods return null or an empty array when
 * nothing has been recorded.
 */
using System;
using QuadeTra.LiveStats.LocalStorage.Streaming;

namespace QuadeTra.LiveStats.DataPlatform.Storage;

public sealed class DataPlatformStorage : IDataPlatformStorage
{
    private readonly IRemotePublisherPublishStatusRepository _dataPlatformPublisherRepository;
    private readonly IDataPlatformSubscriberStatusRepository _dataPlatformSubscriberRepository;

    public DataPlatformStorage(
        IRemotePublisherPublishStatusRepository dataPlatformPublisherRepository,
        IDataPlatformSubscriberStatusRepository dataPlatformSubscriberRepository)
    {
        _dataPlatformPublisherRepository = dataPlatformPublisherRepository;
        _dataPlatformSubscriberRepository = dataPlatformSubscriberRepository;
    }

    public int? GetPublishedMessageSequenceNo(string fixtureId)
    {
        var status = _dataPlatformPublisherRepository.Get(fixtureId);
        return status?.LastPublishedMessageSequenceNo;
    }

    public void StorePublishedMessageSequenceNo(string fixtureId, int messageSequenceNo)
    {
        // A missing record is created with just the fixture id, so the first store for a fixture
        // inserts and later ones update.
        var status = _dataPlatformPublisherRepository.Get(fixtureId) ?? new RemotePublisherPublishStatus { FixtureId = fixtureId };
        status.LastPublishedMessageSequenceNo = messageSequenceNo;

        _dataPlatformPublisherRepository.Store(status);
    }

    public byte[] GetSubscribedMessageId(string fixtureId)
    {
        var status = _dataPlatformSubscriberRepository.Get(fixtureId);
        // Both a missing record and a record whose raw id is null give an empty array, so callers
        // never receive null.
        return status?.LastSubscribedRawMessageId ?? Array.Empty<byte>();
    }

    public void StoreSubscribedMessageId(string fixtureId, string messageId, byte[] rawMessageId)
    {
        var status = _dataPlatformSubscriberRepository.Get(fixtureId);
        if (status is null)
        {
            status = new DataPlatformSubscriberStatus
            {
                FixtureId = fixtureId,
                LastSubscribedMessageId = messageId,
                LastSubscribedRawMessageId = rawMessageId
            };
        }
        else
        {
            status.LastSubscribedMessageId = messageId;
            status.LastSubscribedRawMessageId = rawMessageId;
        }

        _dataPlatformSubscriberRepository.Store(status);
    }

    public bool IsPublisherStatusEmpty(string fixtureId)
    {
        var status = _dataPlatformPublisherRepository.Get(fixtureId);
        // True only when no publisher record exists at all; a stored sequence number of any value,
        // including zero, makes this false.
        return status is null;
    }
}
