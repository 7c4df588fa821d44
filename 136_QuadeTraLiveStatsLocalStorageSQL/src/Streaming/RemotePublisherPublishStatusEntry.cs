/*
 * Maps a remote publisher publish status to and from its RemotePublisherPublishStatus row, keyed
 * by fixture id, keeping the last published event and message sequence numbers.
 */
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;

[Table("RemotePublisherPublishStatus")]
public sealed class RemotePublisherPublishStatusEntry
{
    [PrimaryKey]
    public string? Id { get; set; }
    /// <summary>
    /// Event and message sequence numbers are separate columns and are copied independently, so one
    /// can advance without the other.
    /// </summary>
    public int LastPublishedEventSequenceNo { get; set; }
    public int LastPublishedMessageSequenceNo { get; set; }

    public static RemotePublisherPublishStatusEntry? Translate(LocalStorage.Streaming.RemotePublisherPublishStatus? model)
    {
        if (model == null)
        {
            return null;
        }

        return new RemotePublisherPublishStatusEntry
        {
            Id = model.FixtureId,
            LastPublishedEventSequenceNo = model.LastPublishedEventSequenceNo,
            LastPublishedMessageSequenceNo = model.LastPublishedMessageSequenceNo
        };
    }

    /// <summary>
    /// Returns null for a null entry. Otherwise Id becomes FixtureId and both counters are copied
    /// unchanged.
    /// </summary>
    public static LocalStorage.Streaming.RemotePublisherPublishStatus? Translate(RemotePublisherPublishStatusEntry entry)
    {
        if (entry == null)
        {
            return null;
        }

        return new LocalStorage.Streaming.RemotePublisherPublishStatus
        {
            FixtureId = entry.Id,
            LastPublishedEventSequenceNo = entry.LastPublishedEventSequenceNo,
            LastPublishedMessageSequenceNo = entry.LastPublishedMessageSequenceNo
        };
    }
}
