/*
 * Checks ALTAVEL local storage in two ways. A game and its print settings written by one
 * Repository must be read back by another Repository over the same SQLite file. Test games made by
 * GameDataManager must keep their print settings and metadata away from the stored original.
 * StoredGame seeds each test with fixture f-1 and printer "Office", so a later "Training" value
 * shows which store answered.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite;
using QuadeTra.LiveStats.EventStore;
using Xunit;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace Altavel.Tests;

public sealed class StorageTests : IDisposable
{
    /// <summary>
    /// Unique database path per test instance; Dispose deletes the file.
    /// </summary>
    private readonly string _database = Path.Combine(Path.GetTempPath(), "altavel-" + Guid.NewGuid().ToString("N") + ".sqlite");

    public void Dispose() => File.Delete(_database);

    /// <summary>
    /// Only the printer name varies, which marks which copy of the settings a lookup returned; the
    /// header is stored and compared as an opaque string.
    /// </summary>
    private static FixturePrintAndReportSettings PrintSettings(string printer) => new()
    {
        NamesFormat = NamesFormat.International,
        ReportHeader = new ImageInfo { Base64 = "aGVhZGVy", Format = "png" },
        DefaultPrintSettings = new PrintSettings { PrinterName = printer, NumberOfCopies = 2, TwoSided = true, Language = LanguageDto.French }
    };

    private Repository StoredGame()
    {
        var repository = new Repository(_database);
        repository.StoreGame(new LocalGame
        {
            FixtureId = "f-1", CompetitionName = "League", Team1Name = "Home", Team2Name = "Away",
            ScheduledDate = new DateTime(2024, 5, 1, 18, 0, 0, DateTimeKind.Utc), Mode = MatchStateDto.InGame
        });
        repository.StoreFixturePrintSettings("f-1", PrintSettings("Office"));
        return repository;
    }

    [Fact]
    public void GameAndPrintSettingsComeBackFromTheDatabaseFile()
    {
        StoredGame();

        // A fresh Repository over the same file shows the data was persisted, not just held by the
        // first instance.
        var reopened = new Repository(_database);
        var game = reopened.GetGame("f-1");
        Assert.Equal(("League", "Home", "Away", MatchStateDto.InGame), (game.CompetitionName, game.Team1Name, game.Team2Name, game.Mode));
        // The date was stored as UTC, but DateTime equality compares ticks only, so an
        // unspecified-kind value at the same time still matches.
        Assert.Equal(new DateTime(2024, 5, 1, 18, 0, 0), game.ScheduledDate);
        var settings = reopened.GetFixturePrintSettings("f-1");
        Assert.Equal((NamesFormat.International, "aGVhZGVy"), (settings.NamesFormat, settings.ReportHeader.Base64));
        Assert.Equal(("Office", 2, LanguageDto.French), (settings.DefaultPrintSettings.PrinterName, settings.DefaultPrintSettings.NumberOfCopies, settings.DefaultPrintSettings.Language));
        // An unknown id gives null rather than throwing.
        Assert.Null(reopened.GetGame("unknown"));
    }

    [Fact]
    public void TestGameChangesStayInMemoryAndLeaveTheStoredGameAlone()
    {
        var repository = StoredGame();
        // Both event stores are in memory; only the SQLite repository is shared with the
        // assertions.
        var manager = new GameDataManager(repository, new InMemoryEventStore(), new InMemoryEventStore(), null);

        var testId = manager.CreateTestGame("f-1");
        manager.StoreFixturePrintSettings(testId, PrintSettings("Training"));

        Assert.True(manager.IsTestGame(testId));
        Assert.Equal("f-1", manager.GetOriginalFixtureId(testId));
        Assert.Equal("Training", manager.GetFixturePrintSettings(testId).DefaultPrintSettings.PrinterName);
        // The original keeps "Office" and the repository has no settings under the test id, so the
        // test game's settings live only in the manager; the repository still holds just one game.
        Assert.Equal("Office", repository.GetFixturePrintSettings("f-1").DefaultPrintSettings.PrinterName);
        Assert.Null(repository.GetFixturePrintSettings(testId));
        Assert.Single(repository.GetAllGames());

        // Deleting the test game ends its test status and leaves f-1 in the repository.
        manager.DeleteGame(testId);
        Assert.False(manager.IsTestGame(testId));
        Assert.NotNull(repository.GetGame("f-1"));
    }

    [Fact]
    public void EditedTestGameMetadataIsNotStoredIntoTheOriginalGame()
    {
        var repository = StoredGame();
        // Used through ILocalGamesRepository, so GetGame and StoreGame resolve to the interface
        // members.
        ILocalGamesRepository manager = new GameDataManager(repository, new InMemoryEventStore(), new InMemoryEventStore(), null);

        var testId = ((GameDataManager)manager).CreateTestGame("f-1");
        var metadata = manager.GetGame(testId);
        metadata.Team1Name = "Edited";
        manager.StoreGame(metadata);

        // The metadata returned for the test game carries the test id, and storing it leaves f-1's
        // team name as "Home".
        Assert.Equal(testId, metadata.FixtureId);
        Assert.Equal("Home", repository.GetGame("f-1").Team1Name);
    }
}
