/*
 * Maps a data platform subscriber status to and from its row in the DataPlatformSubscriberStatus
 * table, keyed by fixture id.
 */
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;

[Table("DataPlatformSubscriberStatus")]
public sealed class DataPlatformSubscriberStatusEntry
{
    /// <summary>
    /// The fixture id is the key, so storing with InsertOrReplace keeps one row per fixture.
    /// </summary>
    [PrimaryKey]
    public string? Id { get; set; }
    public string? LastSubscribedMessageId { get; set; }
    /// <summary>
    /// The array is assigned, not copied, in both translations, so the model and the entry share
    /// the same array.
    /// </summary>
    public byte[] LastSubscribedRawMessageId { get; set; }

    public static DataPlatformSubscriberStatusEntry? Translate(LocalStorage.Streaming.DataPlatformSubscriberStatus? model)
    {
        if (model == null)
        {
            return null;
        }

        return new DataPlatformSubscriberStatusEntry
        {
            Id = model.FixtureId,
            LastSubscribedMessageId = model.LastSubscribedMessageId,
            LastSubscribedRawMessageId = model.LastSubscribedRawMessageId
        };
    }

    /// <summary>
    /// Returns null for a null entry, which is what Find yields when no row matches.
    /// </summary>
    public static LocalStorage.Streaming.DataPlatformSubscriberStatus? Translate(DataPlatformSubscriberStatusEntry entry)
    {
        if (entry == null)
        {
            return null;
        }

        return new LocalStorage.Streaming.DataPlatformSubscriberStatus
        {
            FixtureId = entry.Id,
            LastSubscribedMessageId = entry.LastSubscribedMessageId,
            LastSubscribedRawMessageId = entry.LastSubscribedRawMessageId,
        };
    }
}
