/*
 * Exercises the ALTAVEL basketball domain through its real command handlers over an in-memory
 * store. Send is the only path to the handlers, and it returns just the slice of the stream that
 * one command appended. That lets a test assert on a single command's output, and also prove that
 * a rejected command appended nothing. xUnit creates a new instance for each test, so every test
 * starts from a fresh store and a freshly set-up game.
 */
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
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.EventStore;
using Xunit;

namespace Altavel.Domain.Tests;

// An ALTAVEL fixture driven through the domain's own command handlers over an in-memory event
// store: set up, tipped off, then each test sends its commands and reads what was stored.
public class AltavelFixtureTests
{
    private const string FixtureId = "A1";
    private static readonly DateTime Start = new(2026, 1, 1, 18, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Shared by the repository and by Send, which reads it directly to see what a command stored.
    /// </summary>
    private readonly InMemoryEventStore store = new();
    private readonly GenericRepository repository;

    public AltavelFixtureTests()
    {
        repository = new GenericRepository(store);
        // The tests assert on none of these rule or game-info values; setup only needs to succeed.
        var rules = new GameRulesInfo(4, TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(2),
            TimeSpan.FromMinutes(15), TimeSpan.FromSeconds(24), 5, 4, 2, "", default, 2, 2, 3, 3, 2, 3, 1, null);
        var details = new GeneralGameInfo(1, "League", Start, "LT", "Vilnius", "Arena", "Court", 0, null, null, null, null, null);
        Send<UpdateGeneralGameInformationCommandHandler>(new UpdateGeneralGameInformationCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            details, null, rules, null, null, null));
        Send<UpdateTeamsCommandHandler>(new UpdateTeamsCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            Team("Home", "HOM", "FFFFFF"), Team("Away", "AWY", "000000"), null, null));
        Send<UpdatePlayersCommandHandler>(new UpdatePlayersCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            Players(10), Players(20)));
        Send<StartPregameCommandHandler>(new StartPregameCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId));
        // Players 11-15 and 21-25 start, which leaves 16 and 26 on the benches.
        Send<SetStartingFiveCommandHandler>(new SetStartingFiveCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            [11, 12, 13, 14, 15], [21, 22, 23, 24, 25]));
        Send<SetupJumpBallCommandHandler>(new SetupJumpBallCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId, 11, 21));
        // The jump ball between players 11 and 21 is registered at Start, the wall time that At
        // offsets every later action from.
        Send<RegisterJumpBallCommandHandler>(new RegisterJumpBallCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId, Start));
    }

    [Fact]
    public void A_field_goal_a_foul_and_a_substitution_are_recorded()
    {
        var fieldGoal = Send<RegisterFieldGoalCommandHandler>(new RegisterFieldGoalCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            At(9, 40), TeamId.Team1, true, new CourtLocationInfo(20, 50, CourtArea.Undefined, ScoringPoints.Two)));
        var foul = Send<RegisterFoulCommandHandler>(new RegisterFoulCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            At(9, 20), TeamId.Team2, ActionSubtype.NonShooting));
        // Player 16 comes on and 11 goes off for team one; the first list enters and the second
        // leaves, as the on-court assertion below shows.
        var substitution = Send<RegisterSubstitutionCommandHandler>(new RegisterSubstitutionCommand(Guid.NewGuid(), Guid.NewGuid(), FixtureId,
            At(9, 20), new TeamSubstitution([16], [11]), null));

        Assert.True(Assert.Single(fieldGoal.OfType<FieldGoalRegisteredEvent>()).Succeeded);
        Assert.Equal(TeamId.Team2, Assert.Single(foul.OfType<FoulRegisteredEvent>()).TeamId);
        var group = Assert.Single(substitution.OfType<SubstitutionGroupRegisteredEvent>());
        Assert.Equal(TeamId.Team1, group.TeamId);
        // After the swap the court holds 12, 13, 14, 15 and 16; sorting makes the check
        // independent of stored order.
        Assert.Equal([12, 13, 14, 15, 16], Assert.Single(substitution.OfType<PlayersOnCourtChangedEvent>()).PlayerOnCourtIds.OrderBy(p => p));
    }

    [Fact]
    public void A_substitution_leaving_six_players_on_court_is_rejected_and_stores_nothing()
    {
        // Counting events first lets the test show that the failed command left the stream
        // unchanged.
        var before = store.Load(FixtureId).Length;

        // Bringing 16 on with nobody leaving would put six players on court, so the handler throws
        // a DomainException.
        var error = Assert.Throws<DomainException>(() => Send<RegisterSubstitutionCommandHandler>(new RegisterSubstitutionCommand(
            Guid.NewGuid(), Guid.NewGuid(), FixtureId, At(9, 30), new TeamSubstitution([16], []), null)));

        // Code is an int, so the enum value is cast before comparing.
        Assert.Equal((int)ErrorCode.SubstitutionResultsInTooManyPlayersOnCourt, error.Code);
        Assert.Equal(before, store.Load(FixtureId).Length);
    }

    private Event[] Send<THandler>(Command command) where THandler : ICommandHandler
    {
        // Events already stored are counted so that only those this command appended are returned;
        // if Execute throws, nothing is returned.
        var before = store.Load(FixtureId).Length;
        ((ICommandHandler)Activator.CreateInstance(typeof(THandler), repository)!).Execute(command);
        return store.Load(FixtureId).Skip(before).ToArray();
    }

    /// <summary>
    /// Pairs the clock reading with a wall time of Start plus (10 - minutes) minutes; At(9, 40) and
    /// At(9, 20) both give Start + 1 minute, because seconds are ignored there.
    /// </summary>
    private static ClockTime At(int minutes, int seconds) => new(new TimeSpan(0, minutes, seconds), Start.AddMinutes(10 - minutes));

    private static TeamGeneralInfo Team(string name, string code, string color) => new(name, name, code, code, 0, color, color, name, name, code, null);

    /// <summary>
    /// Six players per team with ids team+1 to team+6, so 11-16 and 21-26; shirt numbers are id %
    /// 10, giving 1-6 on both teams.
    /// </summary>
    private static Player[] Players(int team) => Enumerable.Range(team + 1, 6)
        .Select(id => new Player(id, "N" + id, "S" + id, null, null, id, null, null, (id % 10).ToString(), id % 10 == 1, true, null, null))
        .ToArray();
}
