/*
 * Records an ALTAVEL game through the domain's command handlers into _store, has GameDataManager
 * copy it into a test game using the event translator, and checks the copy matches event for
 * event. Comparison uses each event's DTO serialized to JSON with the fixture id forced to the
 * test id, so any difference other than the fixture id shows up. A second test checks how the
 * translator handles an unsupported event type and null.
 */
using System.Text.Json;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite;
using QuadeTra.LiveStats.Basketball.Altavel.Translators;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.EventStore;
using Xunit;

namespace Altavel.Tests;

/// <summary>
/// Events recorded by the ALTAVEL domain's command handlers, copied into a test game by local storage,
/// which sends each one through the event translator to its DTO and back.
/// </summary>
public sealed class TranslatorTests : IDisposable
{
    private const string FixtureId = "A1";
    private static readonly DateTime Start = new(2026, 1, 1, 18, 0, 0, DateTimeKind.Utc);
    private readonly string _database = Path.Combine(Path.GetTempPath(), "altavel-" + Guid.NewGuid().ToString("N") + ".sqlite");
    /// <summary>
    /// Holds the recorded game and is passed to GameDataManager as the store the test game is
    /// copied from.
    /// </summary>
    private readonly InMemoryEventStore _store = new();
    /// <summary>
    /// The manager and the assertions use this same translator instance.
    /// </summary>
    private readonly ITwoWayTranslator<Event, EventDto> _translator = new EventDtoTranslator();

    public void Dispose() => File.Delete(_database);

    [Fact]
    public void RecordedGameCopiedThroughTheTranslatorKeepsEveryEvent()
    {
        RecordGame();
        foreach (var e in _store.Load(FixtureId))
        {
            // Gives each loaded event a command id, a correlation id and a user before the copy is
            // made.
            e.Metadata = new EventMetadata { CommandId = Guid.NewGuid(), CorrelationId = Guid.NewGuid(), UserId = "statistician" };
        }

        var repository = new Repository(_database);
        repository.StoreGame(new LocalGame { FixtureId = FixtureId, Team1Name = "Home", Team2Name = "Away" });
        var testGames = new InMemoryEventStore();
        // testGames is the second store, where the copy is written under its new id.
        var manager = new GameDataManager(repository, _store, testGames, _translator);

        var testId = manager.CreateTestGame(FixtureId);

        var recorded = _store.Load(FixtureId).ToArray();
        var copied = testGames.Load(testId).ToArray();
        // The copy has the same event types in the same order.
        Assert.Equal(recorded.Select(e => e.GetType()), copied.Select(e => e.GetType()));
        // Every copied event carries the test fixture's id.
        Assert.All(copied, e => Assert.Equal(testId, e.FixtureId));
        // Json sets both sides to testId, so equal strings mean every other DTO field survived the
        // copy.
        Assert.Equal(recorded.Select(e => Json(e, testId)), copied.Select(e => Json(e, testId)));

        // Single requires exactly one field-goal DTO among the translated events; its team, result
        // and points mirror the command sent in RecordGame.
        var fieldGoal = recorded.Select(_translator.ToTarget).OfType<FieldGoalRegisteredEventDto>().Single();
        Assert.Equal((TeamIdDto.Team1, true, ScoringPointsDto.Two), (fieldGoal.TeamId, fieldGoal.Succeeded, fieldGoal.Location.Points));
        var foul = recorded.Select(_translator.ToTarget).OfType<FoulRegisteredEventDto>().Single();
        // The foul's ActionSubtype becomes the DTO's FoulType.
        Assert.Equal((TeamIdDto.Team2, ActionSubtypeDto.NonShooting), (foul.TeamId, foul.FoulType));
    }

    [Fact]
    public void AnEventTypeWithoutTranslationIsRefused()
    {
        // A type with no mapping throws NotSupportedException, while null input returns null.
        Assert.Throws<NotSupportedException>(() => _translator.ToTarget(new UnknownEvent()));
        Assert.Null(_translator.ToTarget(null));
    }

    /// <summary>
    /// Domain event subclass with no translation, used only to reach the unsupported path.
    /// </summary>
    private sealed class UnknownEvent : QuadeTra.LiveStats.Domain.Events.Event;

    /// <summary>The event's DTO as JSON, under one fixture id so that copies compare with originals.</summary>
    private string Json(Event e, string fixtureId)
    {
        var dto = _translator.ToTarget(e);
        // Overwrites the DTO's fixture id so that originals and copies compare under the same id.
        dto.FixtureId = fixtureId;
        // The type name is prefixed so that two DTO types with identical JSON do not compare
        // equal; serializing with the runtime type includes the derived type's properties.
        return dto.GetType().Name + JsonSerializer.Serialize(dto, dto.GetType());
    }

    private void RecordGame()
    {
        // Same setup as the domain tests: rules, details, teams, six players each, starting fives
        // and a jump ball at Start. It then sends a made two in the paint by team one, a team-two
        // non-shooting foul, and 16 on for 11.
        var rules = new GameRulesInfo(4, TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(2),
            TimeSpan.FromMinutes(15), TimeSpan.FromSeconds(24), 5, 4, 2, "", default, 2, 2, 3, 3, 2, 3, 1, null);
        var details = new GeneralGameInfo(1, "League", Start, "LT", "Vilnius", "Arena", "Court", 0, null, null, null, null, null);
        Send<UpdateGeneralGameInformationCommandHandler>(new UpdateGeneralGameInformationCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            details, null, rules, null, null, null));
        Send<UpdateTeamsCommandHandler>(new UpdateTeamsCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            Team("Home", "HOM", "FFFFFF"), Team("Away", "AWY", "000000"), null, null));
        Send<UpdatePlayersCommandHandler>(new UpdatePlayersCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId, Players(10), Players(20)));
        Send<StartPregameCommandHandler>(new StartPregameCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId));
        Send<SetStartingFiveCommandHandler>(new SetStartingFiveCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            [11, 12, 13, 14, 15], [21, 22, 23, 24, 25]));
        Send<SetupJumpBallCommandHandler>(new SetupJumpBallCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId, 11, 21));
        Send<RegisterJumpBallCommandHandler>(new RegisterJumpBallCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId, Start));
        Send<RegisterFieldGoalCommandHandler>(new RegisterFieldGoalCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            At(9, 40), TeamId.Team1, true, new CourtLocationInfo(20, 50, CourtArea.InThePaint, ScoringPoints.Two)));
        Send<RegisterFoulCommandHandler>(new RegisterFoulCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            At(9, 20), TeamId.Team2, ActionSubtype.NonShooting));
        Send<RegisterSubstitutionCommandHandler>(new RegisterSubstitutionCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            At(9, 20), new TeamSubstitution([16], [11]), null));
    }

    /// <summary>
    /// A new GenericRepository is created for each command, all over the same _store.
    /// </summary>
    private void Send<THandler>(Command command) where THandler : ICommandHandler =>
        ((ICommandHandler)Activator.CreateInstance(typeof(THandler), new GenericRepository(_store))!).Execute(command);

    /// <summary>
    /// Wall time is Start plus (10 - minutes) minutes, so At(9, 40) gives Start + 1 minute.
    /// </summary>
    private static ClockTime At(int minutes, int seconds) => new(new TimeSpan(0, minutes, seconds), Start.AddMinutes(10 - minutes));

    private static TeamGeneralInfo Team(string name, string code, string color) => new(name, name, code, code, 0, color, color, name, name, code, null);

    /// <summary>
    /// Ids run from team+1 to team+6, with shirt number id % 10.
    /// </summary>
    private static Player[] Players(int team) => Enumerable.Range(team + 1, 6)
        .Select(id => new Player(id, "N" + id, "S" + id, null, null, id, null, null, (id % 10).ToString(), id % 10 == 1, true, null, null))
        .ToArray();
}
