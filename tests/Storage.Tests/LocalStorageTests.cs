/*
 * Stores, replaces, deletes and reads back local games and reports settings on temporary database
 * files, once through the SQLite repositories and once through the generic LiteDB ones. Each test
 * makes its own TempFolder, so every database starts empty and is removed when the test's using
 * scope ends. The SQLite tests build a SQLiteRepository first and hand it to the game repository.
 * The theory also uses that SQLiteRepository to overwrite the stored state column directly, then
 * reads the game back through the game repository.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.LocalStorage;
using QuadeTra.LiveStats.LocalStorage.LiteDB.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LiteDB.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite;
using QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;
using QuadeTra.LiveStats.Models;

namespace Storage.Tests;

public class LocalStorageTests
{
    [Fact]
    public void LocalGameIsSavedAndListedOnSQLite()
    {
        using var folder = new TempFolder();
        using var database = new SQLiteRepository(Options.Create(new SQLiteConfig(folder.File("local.db"), null)));
        var repository = new SQLiteLocalGameRepository(NullLogger<SQLiteLocalGameRepository>.Instance, database);

        repository.Store(new LocalGame
        {
            FixtureId = "f1", LastUpdatedAtUtc = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc),
            StreamKey = "key", GameKind = GameKind.Remote, GameState = GameState.FinalLocked, TeamOneName = "A",
        });
        // A second game is stored and then deleted, so the single result below also shows that
        // Delete removes only the game with that fixture id.
        repository.Store(new LocalGame { FixtureId = "f2", LastUpdatedAtUtc = DateTime.UtcNow, StreamKey = "k2", GameKind = GameKind.Manual });
        repository.Delete("f2");

        var game = Assert.Single(repository.GetAll());
        Assert.Equal("f1", game.FixtureId);
        // The time is written as UTC and must come back with Kind Utc, not Unspecified or Local.
        Assert.Equal(DateTimeKind.Utc, game.LastUpdatedAtUtc.Kind);
        Assert.True(game.IsRemoteKind());
        // FinalLocked is expected to count as finalized for the IsFinalized extension.
        Assert.True(game.IsFinalized());
        Assert.Equal("A", repository.Get("f1")!.TeamOneName);
    }

    [Theory]
    [InlineData(null, GameState.Setup)]
    [InlineData("KickOffTeamChosen", GameState.PreGame)]
    [InlineData("Cancelled", GameState.Cancelled)]
    [InlineData("NoSuchState", GameState.Setup)]
    public void StoredStateTextIsReadBackAsCurrentGameState(string stored, GameState expected)
    {
        using var folder = new TempFolder();
        using var database = new SQLiteRepository(Options.Create(new SQLiteConfig(folder.File("local.db"), "")));
        var repository = new SQLiteLocalGameRepository(NullLogger<SQLiteLocalGameRepository>.Instance, database);
        repository.Store(new LocalGame { FixtureId = "f1", LastUpdatedAtUtc = DateTime.UtcNow, StreamKey = "k", GameKind = GameKind.Manual });
        // Raw text is written past the repository's own mapping, and the row's Id column holds the
        // fixture id. The cases set the read rules: no text gives Setup, KickOffTeamChosen reads
        // as PreGame, a current name reads as itself, and an unknown name falls back to Setup.
        database.Perform(c => c.Execute("UPDATE LocalGame SET GameState = ? WHERE Id = ?", stored, "f1"));

        Assert.Equal(expected, repository.Get("f1")!.GameState);
    }

    public sealed class VolleyGame : LocalGameBase
    {
        public string Venue { get; set; }
    }

    [Fact]
    public void LocalGameIsSavedAndListedOnLiteDB()
    {
        using var folder = new TempFolder();
        var repository = new LiteDBLocalGameRepository<VolleyGame>(folder.File("local.litedb"));
        var updated = new List<string>();
        // Collects the fixture id of each GameUpdated event, in the order the events are raised.
        repository.GameUpdated += (_, args) => updated.Add(args.FixtureId);

        repository.Store(new VolleyGame { FixtureId = "f1", Venue = "Hall", LastUpdatedAtUtc = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc) });
        repository.Store(new VolleyGame { FixtureId = "f2", Venue = "Arena" });
        // This has the same fixture id as the first store, so the game is replaced: Venue ends as
        // Dome, and GetAll holds one game once f2 is deleted.
        repository.Store(new VolleyGame { FixtureId = "f1", Venue = "Dome", LastUpdatedAtUtc = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc) });
        repository.Delete("f2");

        var game = Assert.Single(repository.GetAll());
        Assert.Equal("Dome", game.Venue);
        Assert.Equal(DateTimeKind.Utc, repository.Get("f1").LastUpdatedAtUtc.Kind);
        Assert.Null(repository.Get("f2"));
        // Three entries for three Store calls and none for Delete: the event is raised on every
        // store, a replacement included, but not on deletion.
        Assert.Equal(["f1", "f2", "f1"], updated);
    }

    public sealed class VolleyReportsSettings : ReportsSettings
    {
        public bool ShowLibero { get; set; }
    }

    [Fact]
    public void DerivedReportsSettingsAreKeptPerFixtureOnLiteDB()
    {
        using var folder = new TempFolder();
        var repository = new LiteDBReportsSettingsStorage<VolleyReportsSettings>(folder.File("local.litedb"));

        // Both the derived ShowLibero flag and the inherited NamesFormat must survive the round
        // trip keyed by fixture id.
        repository.Store(new VolleyReportsSettings { FixtureId = "f1", ShowLibero = true, NamesFormat = NamesFormat.International });

        var settings = repository.Get("f1");
        Assert.True(settings.ShowLibero);
        Assert.Equal(NamesFormat.International, settings.NamesFormat);
    }
}
