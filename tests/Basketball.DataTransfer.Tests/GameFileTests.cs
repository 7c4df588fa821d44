/*
 * Round-trips basketball games through game files: a game recorded on one station is exported,
 * written, read and imported on another, carrying its actions, local game record and print
 * settings across. Each Station owns a temporary folder holding its own SQLite event store and
 * local game database, an exporter and an importer that share them, and a proxy that keeps print
 * settings in memory. RecordGame fills a station with two actions, a local game and print settings
 * for one fixture. Tests then check the file name, how game states map to the file's match state
 * and finish, refusals on export and import, remote game replacement, and how the reader and
 * serializers handle hand-made or foreign content.
 */
using System.Reflection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Altavan;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Fiba;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.EventStore.SQLite;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.SQLite;
using QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;
using QuadeTra.LiveStats.Models;
using ApplicationType = QuadeTra.LiveStats.Configuration.Application.ApplicationType;
using VersionInformation = QuadeTra.LiveStats.Core.Versioning.VersionInformation;

namespace Basketball.DataTransfer.Tests;

/// <summary>Print settings per fixture; the print manager's other members are never called here.</summary>
public class PrintSettingsProxy : DispatchProxy
{
    /// <summary>
    /// Keyed by fixture id and empty at first, so a fixture without settings reads as null.
    /// </summary>
    public Dictionary<string, FixturePrintAndReportSettings> Settings { get; } = new();

    /// <summary>
    /// DispatchProxy routes every interface call here by method name: GetPrintSettings looks up the
    /// fixture, ApplySettings stores or replaces its settings, and any other member throws.
    /// </summary>
    protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
    {
        nameof(IPrintManager.GetPrintSettings) => Settings.GetValueOrDefault((string)args[0]),
        nameof(IPrintManager.ApplySettings) => Settings[(string)args[0]] = (FixturePrintAndReportSettings)args[1],
        _ => throw new NotSupportedException(method.Name)
    };
}

/// <summary>One installation of the program: its SQLite event store and local games, wired as 059 registers them.</summary>
internal sealed class Station : IDisposable
{
    /// <summary>
    /// Each station gets a new temporary folder, so two stations in one test never share files.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
    private readonly SQLiteRepository _database;

    public SQLiteEventStore Events { get; }
    public SQLiteLocalGameRepository Games { get; }
    public PrintSettingsProxy Print { get; }
    public GameFileExporter Exporter { get; }
    public GameFileImporter Importer { get; }
    public GameFileWriter Writer { get; } = new(new FibaDtoSerializer());
    public GameFileReader Reader { get; } = new(new FibaGameFileSerializerFactory());

    public Station()
    {
        Events = new SQLiteEventStore(Path.Combine(_folder, "events.db"), "secret");
        _database = new SQLiteRepository(Options.Create(new SQLiteConfig(Path.Combine(_folder, "local.db"), null)));
        Games = new SQLiteLocalGameRepository(NullLogger<SQLiteLocalGameRepository>.Instance, _database);
        // DispatchProxy.Create returns the interface type, but the runtime object is the proxy
        // class, so the cast through object succeeds and exposes Settings to the tests.
        var print = DispatchProxy.Create<IPrintManager, PrintSettingsProxy>();
        Print = (PrintSettingsProxy)(object)print;
        // The application name given here is what the exported header carries; the round-trip test
        // checks it after reading.
        var metadata = new ApplicationMetadata("LiveStats.Basketball", "LiveStats", ApplicationType.LiveStats,
            new VersionInformation("1.2", "1.2.3", new Version(1, 2, 3, 4), null, null), Guid.NewGuid().ToString(),
            default, [], new Dictionary<QuadeTra.LiveStats.DataContracts.LanguageDto, string>(), false, false, null, null);
        // The exporter and importer share this station's stores and print proxy, so what one
        // writes the other can read.
        Exporter = new GameFileExporter(Events, Games, print, metadata);
        Importer = new GameFileImporter(Events, Games, print);
    }

    public string File(string name) => Path.Combine(_folder, name);

    public void Dispose()
    {
        // Both stores are disposed before the folder is deleted, since open database files can
        // keep it from being removed.
        Events.Dispose();
        _database.Dispose();
        Directory.Delete(_folder, true);
    }
}

public class GameFileTests
{
    private const string FixtureId = "fixture-7";

    /// <summary>
    /// Period 2 of 10 minutes, with GameTime set to the value passed in, so At(7) gives 7 minutes.
    /// </summary>
    private static GameActionTimeInfoDto At(int minutesLeft) =>
        new() { Period = new PeriodInfoDto(2, TimeSpan.FromMinutes(10), false), GameTime = TimeSpan.FromMinutes(minutesLeft) };

    /// <summary>
    /// A made two-pointer in the paint by team 1 and an unsportsmanlike foul by team 2, with action
    /// ids 12 and 13; each call builds a new array, so tests can change the events freely.
    /// </summary>
    private static Event[] RecordedActions() =>
    [
        new FieldGoalRegisteredEventDto { GameActionId = 12, GameTime = At(7), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { Area = CourtAreaDto.InThePaint, Points = ScoringPointsDto.Two } },
        new FoulRegisteredEventDto { GameActionId = 13, GameTime = At(6), TeamId = TeamIdDto.Team2, FoulType = ActionSubtypeDto.Unsportsmanlike },
    ];

    private static void RecordGame(Station station, GameState state)
    {
        var events = RecordedActions();
        // Sequence numbers run 1 and 2 in array order, with event times one minute apart.
        for (var i = 0; i < events.Length; i++)
        {
            events[i].FixtureId = FixtureId;
            events[i].SequenceNo = i + 1;
            events[i].UtcEventTime = new DateTime(2024, 3, 5, 18, i, 0, DateTimeKind.Utc);
        }

        station.Events.Store(FixtureId, events);
        // The team codes, scheduled date and game id here are what the exported file name is built
        // from.
        station.Games.Store(new LocalGame
        {
            FixtureId = FixtureId, StreamKey = FixtureId, GameKind = GameKind.Manual, GameId = "77", GameState = state,
            LastUpdatedAtUtc = new DateTime(2024, 3, 5, 20, 0, 0, DateTimeKind.Utc), ScheduledDate = new DateTime(2024, 3, 5, 18, 0, 0, DateTimeKind.Utc),
            CompetitionName = "Cup", TeamOneName = "Alpha", TeamOneCode = "ALP", TeamTwoName = "Beta", TeamTwoCode = "BET",
        });
        station.Print.Settings[FixtureId] = new FixturePrintAndReportSettings { NamesFormat = NamesFormat.International };
    }

    [Fact]
    public void Game_exported_to_a_file_is_imported_on_another_station_with_its_recorded_actions()
    {
        using var source = new Station();
        using var target = new Station();
        RecordGame(source, GameState.EndedEarly);

        // The export goes through the writer to a real file and back through the other station's
        // reader before it is imported there.
        var exported = source.Exporter.Export(FixtureId);
        var path = source.File(source.Exporter.GetFileName(exported));
        source.Writer.WriteToFile(exported, path);
        var read = target.Reader.ReadFromBytes(System.IO.File.ReadAllBytes(path));
        target.Importer.Import(read);

        // Built from team codes ALP and BET, the scheduled date as year, month and day digits, and
        // game id 77.
        Assert.EndsWith("ALP vs BET - 20240305 - 77.fls", path);
        Assert.Equal((GameFileVersion.V1, "LiveStats.Basketball"), (read.Header.Version, read.Header.ApplicationName));
        var actions = target.Events.Load(FixtureId);
        var shot = Assert.IsType<FieldGoalRegisteredEventDto>(actions[0]);
        var foul = Assert.IsType<FoulRegisteredEventDto>(actions[1]);
        Assert.Equal((12, TeamIdDto.Team1, true, CourtAreaDto.InThePaint, 7), (shot.GameActionId, shot.TeamId, shot.Succeeded, shot.Location.Area, shot.GameTime.GameTime?.Minutes));
        // The foul keeps sequence number 2 through the round trip.
        Assert.Equal((13, ActionSubtypeDto.Unsportsmanlike, 2), (foul.GameActionId, foul.FoulType, foul.SequenceNo));
        var game = target.Games.Get(FixtureId)!;
        // An ordinary import is not marked as a post-game edit.
        Assert.Equal(("Alpha", "BET", "77", GameState.EndedEarly, false), (game.TeamOneName, game.TeamTwoCode, game.GameId, game.GameState, game.IsPostGameEdit));
        Assert.Equal(NamesFormat.International, target.Print.Settings[FixtureId].NamesFormat);
    }

    /// <summary>
    /// Only the two ended states carry a finish: Completed maps to Completed with Regular, and
    /// EndedEarly to Completed with Early; importing turns each pair back into the original state.
    /// </summary>
    [Theory]
    [InlineData(GameState.NotStarted, MatchStateDto.NotStarted, null)]
    [InlineData(GameState.PreGame, MatchStateDto.PreGame, null)]
    [InlineData(GameState.InGame, MatchStateDto.InGame, null)]
    [InlineData(GameState.Cancelled, MatchStateDto.Cancelled, null)]
    [InlineData(GameState.Finished, MatchStateDto.Finished, null)]
    [InlineData(GameState.Completed, MatchStateDto.Completed, FinishStateDto.Regular)]
    [InlineData(GameState.EndedEarly, MatchStateDto.Completed, FinishStateDto.Early)]
    public void Local_game_state_is_written_as_match_state_and_finish_and_read_back(GameState state, MatchStateDto mode, FinishStateDto? finish)
    {
        using var station = new Station();
        using var target = new Station();
        RecordGame(station, state);

        var file = station.Exporter.Export(FixtureId);
        // Imported straight from the exported object, with no file in between.
        target.Importer.Import(file);

        Assert.Equal((mode, finish, state), (file.Mode, file.MatchFinish, target.Games.Get(FixtureId)!.GameState));
    }

    [Fact]
    public void Export_and_import_refuse_what_they_cannot_do()
    {
        using var station = new Station();
        // The game is in progress, so the remote import below refuses it, unlike the Completed
        // game in the next test.
        RecordGame(station, GameState.InProgress);
        var file = station.Exporter.Export(FixtureId);

        // This station holds no events or game for that fixture, so there is nothing to export.
        Assert.Equal(ExportErrorCode.NoDataToExport, Assert.Throws<GameFileExportException>(() => station.Exporter.Export("unknown")).ErrorCode);
        // Importing on the same station fails because the fixture is already there.
        Assert.Equal(ImportErrorCode.GameAlreadyExists, Assert.Throws<GameFileImportException>(() => station.Importer.Import(file)).ErrorCode);
        Assert.Throws<InvalidOperationException>(() => station.Importer.ImportRemoteGame(file, DateTime.UtcNow));
    }

    [Fact]
    public void Finalised_remote_game_replaces_the_local_copy_as_a_post_game_edit()
    {
        using var station = new Station();
        RecordGame(station, GameState.Completed);
        var file = station.Exporter.Export(FixtureId);
        // Replaces the local record under the same fixture with one whose stream key is old.
        station.Games.Store(new LocalGame { FixtureId = FixtureId, StreamKey = "old", GameKind = GameKind.Manual, LastUpdatedAtUtc = DateTime.UtcNow });

        station.Importer.ImportRemoteGame(file, new DateTime(2024, 3, 6, 0, 0, 0, DateTimeKind.Utc));

        var game = station.Games.Get(FixtureId)!;
        // The remote copy wins: the stream key goes back to the fixture id, the game is marked as
        // a post-game edit, and both recorded events are still there.
        Assert.Equal((FixtureId, true, GameState.Completed), (game.StreamKey, game.IsPostGameEdit, game.GameState));
        Assert.Equal(2, station.Events.Load(FixtureId).Length);
    }

    [Fact]
    public void File_name_drops_the_team_part_when_a_team_holds_a_character_a_file_name_cannot()
    {
        using var station = new Station();
        RecordGame(station, GameState.InProgress);
        var file = station.Exporter.Export(FixtureId);
        // With no code, the name is used instead; a slash can't appear in a file name, so the team
        // part is dropped and only the date and game id remain.
        file.Team1Code = null;
        file.Team1Name = "A/B";

        Assert.Equal("20240305 - 77.fls", station.Exporter.GetFileName(file));
    }

    [Fact]
    public void Reader_takes_a_headerless_file_as_version_zero_and_rejects_a_file_without_its_body()
    {
        using var station = new Station();
        // Compresses bare JSON with no header around it.
        static byte[] Deflate(string json)
        {
            using var output = new MemoryStream();
            // The deflate stream has to be disposed before ToArray, so that its last block reaches
            // the output.
            using (var deflate = new System.IO.Compression.DeflateStream(output, System.IO.Compression.CompressionMode.Compress))
                deflate.Write(System.Text.Encoding.UTF8.GetBytes(json));
            return output.ToArray();
        }

        // Game data with no header reads as version Undefined and keeps its fields.
        var old = station.Reader.ReadFromBytes(Deflate("{\"fixtureId\":\"f0\",\"team1Name\":\"Alpha\"}"));

        Assert.Equal(("f0", "Alpha", GameFileVersion.Undefined), (old.FixtureId, old.Team1Name, old.Header.Version));
        // A version with no game data is rejected.
        Assert.Throws<GameFileReaderException>(() => station.Reader.ReadFromBytes(Deflate("{\"version\":\"v1\"}")));
    }

    [Fact]
    public void Game_file_serializer_reads_its_own_file_and_refuses_content_naming_another_type()
    {
        var serializer = new FibaDtoSerializer();
        var events = RecordedActions();
        // Metadata is set on one event to check that it survives serializing and deserializing.
        events[0].Metadata = new EventMetadata { Source = "desk" };

        var read = serializer.Deserialize<GameFile>(serializer.Serialize(new GameFile { FixtureId = FixtureId, Events = events }));

        Assert.Equal("desk", Assert.IsType<FieldGoalRegisteredEventDto>(read.Events[0]).Metadata.Source);
        Assert.IsType<FoulRegisteredEventDto>(read.Events[1]);
        // A $type naming a type outside the game file; the serializer refuses it instead of
        // creating it.
        var foreign = $"{{\"$type\":\"{typeof(System.Text.StringBuilder).AssemblyQualifiedName}\"}}";
        Assert.Throws<JsonSerializationException>(() => serializer.Deserialize<object>(foreign));
    }

    [Fact]
    public void Game_file_readers_of_both_leagues_read_their_own_files_and_refuse_content_naming_another_type()
    {
        var file = new GameFile { FixtureId = FixtureId, Header = new GameFileHeader { Version = GameFileVersion.V1 }, Events = RecordedActions() };
        var foreign = $"{{\"$type\":\"{typeof(System.Text.StringBuilder).AssemblyQualifiedName}\"}}";
        (IDtoSerializer Writer, IGameFileSerializerFactory Reader)[] leagues =
        [
            (new FibaDtoSerializer(), new FibaGameFileSerializerFactory()),
            (new AltavanDtoSerializer(), new AltavanGameFileSerializerFactory(null)),
        ];

        foreach (var (writer, reader) in leagues)
        {
            // Each league's writer and reader are used as a pair, through bytes.
            var read = new GameFileReader(reader).ReadFromBytes(new GameFileWriter(writer).WriteToBytes(file));

            Assert.Equal(12, Assert.IsType<FieldGoalRegisteredEventDto>(read.Events[0]).GameActionId);
            Assert.IsType<FoulRegisteredEventDto>(read.Events[1]);
            // Each factory's default serializer also refuses a $type that names a foreign type.
            Assert.Throws<JsonSerializationException>(() => reader.CreateDefaultSerializer().Deserialize<object>(new JsonTextReader(new StringReader(foreign))));
        }
    }
}
