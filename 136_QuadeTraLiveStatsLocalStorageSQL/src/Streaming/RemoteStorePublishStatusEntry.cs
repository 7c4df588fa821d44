/*
 * Maps a remote store publish status to and from its RemoteStorePublishStatus row, keyed by
 * fixture id, recording only the last published event sequence number.
 */
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;

[Table("RemoteStorePublishStatus")]
public sealed class RemoteStorePublishStatusEntry
{
    [PrimaryKey]
    public string? Id { get; set; }
    public int LastPublishedEventSequenceNo { get; set; }

    /// <summary>
    /// Both directions return null for null input. Otherwise they copy the fixture id and the
    /// sequence number one to one.
    /// </summary>
    public static RemoteStorePublishStatusEntry? Translate(LocalStorage.Streaming.RemoteStorePublishStatus? model)
    {
        if (model == null)
        {
            return null;
        }

        return new RemoteStorePublishStatusEntry
        {
            Id = model.FixtureId,
            LastPublishedEventSequenceNo = model.LastPublishedEventSequenceNo
        };
    }

    public static LocalStorage.Streaming.RemoteStorePublishStatus? Translate(RemoteStorePublishStatusEntry entry)
    {
        if (entry == null)
        {
            return null;
        }

        return new LocalStorage.Streaming.RemoteStorePublishStatus
        {
            FixtureId = entry.Id,
            LastPublishedEventSequenceNo = entry.LastPublishedEventSequenceNo,
        };
    }
}
