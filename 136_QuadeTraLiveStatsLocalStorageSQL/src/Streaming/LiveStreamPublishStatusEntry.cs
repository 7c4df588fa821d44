/*
 * Maps a live stream publish status to and from its LiveStreamPublishStatus row, one per fixture
 * id, holding the last acknowledged message id.
 */
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;

[Table("LiveStreamPublishStatus")]
public sealed class LiveStreamPublishStatusEntry
{
    [PrimaryKey]
    public string? Id { get; set; }
    /// <summary>
    /// Stored as an integer column. A missing row gives a null model rather than a zero id.
    /// </summary>
    public int LastAcknowledgedMessageId { get; set; }

    public static LiveStreamPublishStatusEntry? Translate(LocalStorage.Streaming.LiveStreamPublishStatus? model)
    {
        if (model == null)
        {
            return null;
        }

        return new LiveStreamPublishStatusEntry
        {
            Id = model.FixtureId,
            LastAcknowledgedMessageId = model.LastAcknowledgedMessageId
        };
    }

    /// <summary>
    /// Both translations return null for null input; otherwise they copy the fixture id to Id and
    /// back.
    /// </summary>
    public static LocalStorage.Streaming.LiveStreamPublishStatus? Translate(LiveStreamPublishStatusEntry entry)
    {
        if (entry == null)
        {
            return null;
        }

        return new LocalStorage.Streaming.LiveStreamPublishStatus
        {
            FixtureId = entry.Id,
            LastAcknowledgedMessageId = entry.LastAcknowledgedMessageId,
        };
    }
}
