/*
 * Maps live scoreboard settings between the storage model and a sqlite-net row bound to the
 * LiveScoreboardSettings table. Both Translate overloads copy the fields one to one, renaming
 * FixtureId to the primary key Id. They return null for null input, so a failed lookup stays null.
 */
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.LiveScoreboard;

[Table("LiveScoreboardSettings")]
public sealed class LiveScoreboardSettingsEntry
{
    /// <summary>
    /// Keyed by fixture, so each fixture has at most one settings row, and storing again for that
    /// fixture replaces it.
    /// </summary>
    [PrimaryKey]
    public string? Id { get; set; }
    public int? Type { get; set; }
    public string? IpAddress { get; set; }
    public int? BotNumber { get; set; }
    public bool ReconnectOnGameOpen { get; set; }
    public int? Port { get; set; }

    public static LiveScoreboardSettingsEntry? Translate(LocalStorage.LiveScoreboard.LiveScoreboardSettings? model)
    {
        if (model is null)
        {
            return null;
        }

        return new LiveScoreboardSettingsEntry
        {
            Id = model.FixtureId,
            Type = model.Type,
            IpAddress = model.IpAddress,
            BotNumber = model.BotNumber,
            ReconnectOnGameOpen = model.ReconnectOnGameOpen,
            Port = model.Port
        };
    }

    public static LocalStorage.LiveScoreboard.LiveScoreboardSettings? Translate(LiveScoreboardSettingsEntry? entry)
    {
        if (entry is null)
        {
            return null;
        }

        return new LocalStorage.LiveScoreboard.LiveScoreboardSettings
        {
            FixtureId = entry.Id,
            Type = entry.Type,
            IpAddress = entry.IpAddress,
            BotNumber = entry.BotNumber,
            ReconnectOnGameOpen = entry.ReconnectOnGameOpen,
            Port = entry.Port
        };
    }
}
