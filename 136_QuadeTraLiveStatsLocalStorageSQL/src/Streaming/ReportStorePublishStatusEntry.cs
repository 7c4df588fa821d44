/*
 * Maps a report store publish status to and from its ReportStorePublishStatus row, keyed by
 * fixture id, with a single published flag.
 */
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;

/// <summary>
/// This table is created only when ReportStorePublishStatusEnabled is set, and that flag defaults
/// to off.
/// </summary>
[Table("ReportStorePublishStatus")]
public sealed class ReportStorePublishStatusEntry
{
    [PrimaryKey]
    public string? Id { get; set; }
    public bool IsPublished { get; set; }

    public static ReportStorePublishStatusEntry? Translate(LocalStorage.Streaming.ReportStorePublishStatus? model)
    {
        return model == null ? null : new ReportStorePublishStatusEntry
        {
            Id = model.FixtureId,
            IsPublished = model.IsPublished
        };
    }

    public static LocalStorage.Streaming.ReportStorePublishStatus? Translate(ReportStorePublishStatusEntry? entry)
    {
        return entry == null ? null : new LocalStorage.Streaming.ReportStorePublishStatus
        {
            FixtureId = entry.Id,
            IsPublished = entry.IsPublished
        };
    }
}
