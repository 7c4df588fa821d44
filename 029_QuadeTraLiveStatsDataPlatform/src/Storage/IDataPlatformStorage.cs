/*
 * Per-fixture storage of a published message sequence number, which may be absent, and of a
 * subscribed message id kept in both string and raw byte form, plus a check for empty publisher
 * status.
 */
namespace QuadeTra.LiveStats.DataPlatform.Storage;

public interface IDataPlatformStorage
{
    public int? GetPublishedMessageSequenceNo(string fixtureId);
    public void StorePublishedMessageSequenceNo(string fixtureId, int messageSequenceNo);

    public byte[] GetSubscribedMessageId(string fixtureId);
    public void StoreSubscribedMessageId(string fixtureId, string messageId, byte[] rawMessageId);

    public bool IsPublisherStatusEmpty(string fixtureId);
}
