/*
 * Maps local games between the storage model and a sqlite-net row bound to the LocalGame table.
 * Most fields copy one to one, with FixtureId stored as the primary key Id. Three are reshaped:
 * the game state is stored as its enum name and read back through ParseGameState, the statistician
 * data is stored as JSON text, and the two last-updated times are marked as UTC on the way out.
 * Both Translate overloads return null for null input.
 */
using System;
using SQLite;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;

[Table("LocalGame")]
public sealed class LocalGameEntry
{
    /// <summary>
    /// Keyed by fixture id, so each fixture has one stored game and storing it again replaces the
    /// row.
    /// </summary>
    [PrimaryKey]
    public string Id { get; init; } = null!;
    public DateTime LastUpdatedAtUtc { get; init; }
    public bool IsRemoteGame { get; init; }
    public DateTime? RemoteGameLastUpdatedAtUtc { get; init; }
    public string StreamKey { get; init; } = null!;
    public bool IsPostGameEdit { get; init; }
    public bool IsReStreaming { get; init; }
    public bool IsGameTakeover { get; init; }
    public GameKind GameKind { get; init; }
    public PrematchProvider? PrematchProvider { get; init; }
    public string? SetupData { get; init; }
    public string? SetupDataVersion { get; init; }
    public string? GameId { get; init; }
    public string? CompetitionName { get; init; }
    public DateTime? ScheduledDate { get; init; }
    public string TeamOneName { get; init; } = null!;
    public string TeamTwoName { get; init; } = null!;
    public string TeamOneCode { get; init; } = null!;
    public string TeamTwoCode { get; init; } = null!;
    public int TeamOneScore { get; init; }
    public int TeamTwoScore { get; init; }
    public DateTime? ArchivedTime { get; init; }
    public NamesFormat UiNamesFormat { get; init; }
    /// <summary>
    /// Kept as text so that ParseGameState can map names that are not GameState members, such as
    /// SetupFinished.
    /// </summary>
    public string? GameState { get; init; }
    /// <summary>
    /// JSON form of the model's StatisticianData, written and read with Newtonsoft.Json.
    /// </summary>
    public string? StatisticianData { get; init; }
    public string? ApplicationVersion { get; init; }
    public string? SportData { get; init; }

    public static LocalGameEntry? Translate(LocalStorage.LocalGames.LocalGame? model)
    {
        if (model is null)
        {
            return null;
        }

        // GameState is written as its enum name, for example InGame, and StatisticianData is
        // written as JSON. A null StatisticianData serializes to the text null, which the reverse
        // Translate deserializes back to null.
        return new LocalGameEntry
        {
            Id = model.FixtureId,
            StreamKey = model.StreamKey,
            LastUpdatedAtUtc = model.LastUpdatedAtUtc,
            RemoteGameLastUpdatedAtUtc = model.RemoteGameLastUpdatedAtUtc,
            IsPostGameEdit = model.IsPostGameEdit,
            IsReStreaming = model.IsReStreaming,
            IsGameTakeover = model.IsGameTakeover,
            GameKind = model.GameKind,
            PrematchProvider = model.PrematchProvider,
            SetupData = model.SetupData,
            SetupDataVersion = model.SetupDataVersion,
            GameId = model.GameId,
            CompetitionName = model.CompetitionName,
            ScheduledDate = model.ScheduledDate,
            TeamOneName = model.TeamOneName,
            TeamTwoName = model.TeamTwoName,
            TeamOneCode = model.TeamOneCode,
            TeamTwoCode = model.TeamTwoCode,
            TeamOneScore = model.TeamOneScore,
            TeamTwoScore = model.TeamTwoScore,
            ArchivedTime = model.ArchivedTime,
            UiNamesFormat = model.UiNamesFormat,
            GameState = model.GameState.ToString(),
            StatisticianData = JsonConvert.SerializeObject(model.StatisticianData),
            ApplicationVersion = model.ApplicationVersion,
            SportData = model.SportData,
        };
    }

    public static LocalStorage.LocalGames.LocalGame? Translate(LocalGameEntry? entry)
    {
        if (entry is null)
        {
            return null;
        }

        // The null check covers rows whose column holds no value; a stored JSON null also comes
        // back from DeserializeObject as null.
        StatisticianData? statisticianData = entry.StatisticianData == null ? null : JsonConvert.DeserializeObject<StatisticianData>(entry.StatisticianData);
        // SpecifyKind only relabels the value as UTC without shifting the clock time, so a stored
        // 14:00 comes back as 14:00 UTC. The optional remote time gets the same treatment, but
        // only when it has a value.
        DateTime lastUpdatedAtUtc = DateTime.SpecifyKind(entry.LastUpdatedAtUtc, DateTimeKind.Utc);
        DateTime? remoteGameLastUpdatedAtUtc = entry.RemoteGameLastUpdatedAtUtc.HasValue
            ? DateTime.SpecifyKind(entry.RemoteGameLastUpdatedAtUtc.Value, DateTimeKind.Utc)
            : null;

        return new LocalStorage.LocalGames.LocalGame
        {
            FixtureId = entry.Id,
            StreamKey = entry.StreamKey,
            LastUpdatedAtUtc = lastUpdatedAtUtc,
            RemoteGameLastUpdatedAtUtc = remoteGameLastUpdatedAtUtc,
            IsPostGameEdit = entry.IsPostGameEdit,
            IsReStreaming = entry.IsReStreaming,
            IsGameTakeover = entry.IsGameTakeover,
            GameKind = entry.GameKind,
            PrematchProvider = entry.PrematchProvider,
            SetupData = entry.SetupData,
            SetupDataVersion = entry.SetupDataVersion,
            GameId = entry.GameId,
            CompetitionName = entry.CompetitionName,
            ScheduledDate = entry.ScheduledDate,
            TeamOneName = entry.TeamOneName,
            TeamTwoName = entry.TeamTwoName,
            TeamOneCode = entry.TeamOneCode,
            TeamTwoCode = entry.TeamTwoCode,
            TeamOneScore = entry.TeamOneScore,
            TeamTwoScore = entry.TeamTwoScore,
            ArchivedTime = entry.ArchivedTime,
            UiNamesFormat = entry.UiNamesFormat,
            GameState = ParseGameState(entry.GameState),
            StatisticianData = statisticianData,
            ApplicationVersion = entry.ApplicationVersion,
            SportData = entry.SportData
        };
    }

    /// <summary>
    /// Turns the stored state text into a GameState, ignoring case, and falls back to Setup when
    /// the text is null or matches nothing.
    /// </summary>
    private static GameState ParseGameState(string? value)
    {
        if (value is null)
        {
            return Models.GameState.Setup;
        }

        // If the column holds an unexpected value, the repository get operation will still work.
        if (value.Equals("GameSetup", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.Setup;
        }

        // Several pre-match names collapse to PreGame: SetupFinished, PreGame, PlayersOnPitch,
        // KickOffTeamChosen, AttackDirectionSet and ReadyForKickOff all map there.
        if (value.Equals("SetupFinished", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.PreGame;
        }

        if (value.Equals("PreGame", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.PreGame;
        }

        if (value.Equals("PlayersOnPitch", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.PreGame;
        }

        if (value.Equals("KickOffTeamChosen", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.PreGame;
        }

        if (value.Equals("AttackDirectionSet", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.PreGame;
        }

        if (value.Equals("ReadyForKickOff", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.PreGame;
        }

        // Both InGame and Ended map to InGame, so a row stored as Ended reads back as InGame.
        if (value.Equals("InGame", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.InGame;
        }

        if (value.Equals("Ended", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.InGame;
        }

        if (value.Equals("Finalized", StringComparison.OrdinalIgnoreCase))
        {
            return Models.GameState.Finalized;
        }

        // Any other text goes to Enum.TryParse, ignoring case, so the written name Setup, or
        // setup, parses to Setup. Text that parses as no member falls back to Setup.
        return Enum.TryParse(value, true, out GameState entryGameState)
            ? entryGameState
            : Models.GameState.Setup;
    }
}
