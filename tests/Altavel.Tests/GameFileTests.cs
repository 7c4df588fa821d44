using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.DataTransfer;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.EventStore;
using Xunit;

namespace Altavel.Tests;

/// <summary>
/// A game exported from one machine's local storage and event store into a game file, and the
/// file's bytes imported on another.
/// </summary>
public sealed class GameFileTests : IDisposable
{
    private readonly string _source = Path.Combine(Path.GetTempPath(), "altavel-src-" + Guid.NewGuid().ToString("N") + ".sqlite");
    private readonly string _target = Path.Combine(Path.GetTempPath(), "altavel-dst-" + Guid.NewGuid().ToString("N") + ".sqlite");

    public void Dispose()
    {
        File.Delete(_source);
        File.Delete(_target);
    }

    private byte[] ExportedGame()
    {
        var repository = new Repository(_source);
        repository.StoreGame(new LocalGame
        {
            FixtureId = "f-1", GameId = "77", CompetitionName = "League", Team1Name = "Home", Team1Code = "HOM", Team2Name = "Away", Team2Code = "AWY",
            ScheduledDate = new DateTime(2024, 5, 1, 18, 0, 0, DateTimeKind.Utc), Mode = MatchStateDto.Completed, SetupData = "{\"matchId\":5}"
        });
        var events = new InMemoryEventStore();
        events.Store("f-1",
        [
            new PeriodStartedEventDto { FixtureId = "f-1", Period = AltavelGame.At(1, 10).Period },
            new FieldGoalRegisteredEventDto
            {
                FixtureId = "f-1", GameActionId = 1, GameTime = AltavelGame.At(1, 9), TeamId = TeamIdDto.Team2, Succeeded = true,
                Location = new CourtLocationInfoDto { X = 3, Y = 4, Area = CourtAreaDto.OutsideLeft, Points = ScoringPointsDto.Three }
            }
        ]);
        var prints = new Prints(repository);
        prints.ApplySettings("f-1", new FixturePrintAndReportSettings { DefaultPrintSettings = new PrintSettings { PrinterName = "Office" } });

        var file = new GameFileExporter(events, new SameEvent(), repository, prints, null).Export("f-1");
        Assert.Equal("HOM vs AWY - 20240501 - 77.fls", file.ConstructFileName());
        return file.GetBytes();
    }

    private GameFileImporter Importer(Repository repository, InMemoryEventStore events, byte[] bytes) =>
        new(events, new SameEvent(), repository, new Prints(repository), _ => new MemoryStream(bytes));

    [Fact]
    public void ExportedGameIsImportedWithItsEventsAndPrintSettings()
    {
        var bytes = ExportedGame();
        var repository = new Repository(_target);
        var events = new InMemoryEventStore();

        Importer(repository, events, bytes).ImportFromFile("Home vs Away.fls", out var fixtureId);

        Assert.Equal("f-1", fixtureId);
        var game = repository.GetGame("f-1");
        Assert.Equal(("77", "HOM", "AWY", MatchStateDto.Completed, "{\"matchId\":5}"), (game.GameId, game.Team1Code, game.Team2Code, game.Mode, game.SetupData));
        Assert.False(game.IsRemoteGame);
        var stored = events.Load("f-1");
        Assert.IsType<PeriodStartedEventDto>(stored[0]);
        var shot = Assert.IsType<FieldGoalRegisteredEventDto>(stored[1]);
        Assert.Equal((TeamIdDto.Team2, ScoringPointsDto.Three, CourtAreaDto.OutsideLeft, 9), (shot.TeamId, shot.Location.Points, shot.Location.Area, shot.GameTime.GameTime.Minutes));
        Assert.Equal("Office", repository.GetFixturePrintSettings("f-1").DefaultPrintSettings.PrinterName);
    }

    [Fact]
    public void ImportRefusesAGameAlreadyHereAndAFileThatIsNoGame()
    {
        var bytes = ExportedGame();
        var repository = new Repository(_target);
        var events = new InMemoryEventStore();
        Importer(repository, events, bytes).ImportFromFile("game.fls", out _);

        var again = Assert.Throws<GameFileImportException>(() => Importer(repository, events, bytes).ImportFromFile("game.fls", out _));
        Assert.Equal(ImportErrorCode.GameAlreadyExists, again.ErrorCode);
        var broken = Assert.Throws<GameFileImportException>(() => Importer(repository, events, [0xFF, 0xFF, 0xFF]).ImportFromFile("notes.txt", out _));
        Assert.Equal(ImportErrorCode.FileIsInvalid, broken.ErrorCode);
    }

    /// <summary>The stored events here are the payloads themselves.</summary>
    private sealed class SameEvent : ITwoWayTranslator<Event, EventDto>
    {
        public EventDto ToTarget(Event source) => (EventDto)source;
        public Event ToSource(EventDto target) => target;
    }

    /// <summary>Print settings kept per fixture in local storage; printing itself is not used here.</summary>
    private sealed class Prints(Repository repository) : IPrintManager
    {
        public FixturePrintAndReportSettings GetPrintSettings(string fixtureId) => repository.GetFixturePrintSettings(fixtureId);
        public void ApplySettings(string fixtureId, FixturePrintAndReportSettings settings) => repository.StoreFixturePrintSettings(fixtureId, settings);
        public PrintSettings GetDefaultPrintSettings(string fixtureId) => throw new NotSupportedException();
        public LanguageDto? GetFixturePrintLanguage(string fixtureId) => throw new NotSupportedException();
        public void PrintPdf(string fixtureId, byte[] pdfBytes) => throw new NotSupportedException();
        public void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided) => throw new NotSupportedException();
        public void QuickPrintPdf(string fixtureId, byte[] pdfBytes) => throw new NotSupportedException();
        public void RemoveFixtureSettings(string fixtureId) => throw new NotSupportedException();
    }
}
