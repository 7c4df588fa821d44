/*
 * Checks the UI aggregation layer against a RecordedSet in three ways. First, a GameService opened
 * over the set must show its teams, score, action log and court. Second, the saved-games
 * translator must turn stored games into UI kinds and states. Third, a generated training game
 * must replay into a completed setup. Open fills an Autofac container with the instances
 * RecordedSet.Nothing gives for the notifiers and local repository, fixed game features, and the
 * flagger and services as singletons. After the container is built, Open resolves the game
 * service, initializes the action service for the fixture and returns a GameService. Because the
 * class belongs to the GameRuleset collection, xUnit runs it one after another with the other
 * classes in that collection, never in parallel.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Services;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;
using QuadeTra.LiveStats.Models;
using Xunit;
using HubGameKind = QuadeTra.LiveStats.Hubs.Game.Models.GameKind;
using StoredState = QuadeTra.LiveStats.Models.GameState;
using UiDiscipline = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.VolleyballDiscipline;
using UiGameState = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameState;
using UiTeamId = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.TeamId;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class UiAggregationTests
{
    /// <summary>
    /// Each test gets its own recorded set, because xUnit creates the class anew for every test.
    /// </summary>
    private readonly RecordedSet _set = new();

    /// <summary>
    /// The first delegate adds registrations. The second runs on the built container: it resolves
    /// GameService before GameActionService is initialized for the fixture id, and only then does
    /// Open return.
    /// </summary>
    private GameService Open() =>
        _set.Open(b =>
        {
            b.RegisterInstance(RecordedSet.Nothing.Of<IGameChangesNotifier>());
            b.RegisterInstance(RecordedSet.Nothing.Of<IGameActionNotifier>());
            b.RegisterInstance(RecordedSet.Nothing.Of<ILocalGameRepository>());
            // Protest, medical assistance and challenge are switched on. Print settings and
            // coin-toss captain selection are switched off.
            b.RegisterInstance(new GameFeaturesProvider(new GameFeatures { IsProtestEnabled = true, IsMedicalAssistanceEnabled = true, IsChallengeEnabled = true, IsPrintSettingsEnabled = false, IsCoinTossCaptainSelectionEnabled = false }));
            b.RegisterType<SetupDataProvider>().AsImplementedInterfaces();
            // SingleInstance means every resolve from this container shares one flagger and one
            // instance of each service.
            b.RegisterType<GameActionFlagger>().AsSelf().AsImplementedInterfaces().SingleInstance();
            b.RegisterType<GameService>().AsSelf().AsImplementedInterfaces().SingleInstance();
            b.RegisterType<GameActionService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        }, c =>
        {
            c.Resolve<GameService>();
            c.Resolve<GameActionService>().Initialize(ScoresheetFixture.FixtureId);
        }).Resolve<GameService>();

    [Fact]
    public void The_game_view_follows_the_recorded_set()
    {
        // The middle argument is the server and the last is the rally winner. The winners team
        // one, team two, team two give the 1–2 score asserted below, and the third rally sets the
        // server to 21.
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamOne);
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamTwo);
        _set.Rally(TeamId.TeamTwo, 21, TeamId.TeamTwo);

        var game = Open().GetGame(ScoresheetFixture.FixtureId);

        Assert.Equal("Sand Sharks", game.Setup.TeamOne.Name);
        // Team two's players are expected to carry the numbers 1 and 2, in that order.
        Assert.Equal(new int?[] { 1, 2 }, game.Setup.TeamTwo.Players.Select(p => p.Pno));
        Assert.Equal((1, 1, 2), (game.Scoreboard.CurrentGamesetNumber, game.Scoreboard.CurrentTeamOneScore, game.Scoreboard.CurrentTeamTwoScore));
        var last = Assert.IsType<RallyAction>(game.ActionLog.Last());
        // The last log entry is the third rally: team two won it with player 21 serving, which
        // left the score at 1–2.
        Assert.Equal((UiTeamId.TeamTwo, 21L, 1, 2), (last.WinnerTeamId, last.ServerId, last.Score.TeamOneScore, last.Score.TeamTwoScore));
        // Team one's players on court, sorted by position, are expected to be 11 and 12.
        Assert.Equal(new long[] { 11, 12 }, last.CourtState.TeamOneState.PlayersOnCourt.OrderBy(p => p.Position).Select(p => p.PlayerId));
    }

    [Fact]
    public void The_saved_games_list_shows_live_games_as_remote_and_training_games_as_manual()
    {
        // Builds a stored game whose fixture id and stream key are both the given id, so the
        // entries differ only in kind and state.
        LocalGame Stored(string id, GameKind kind, StoredState state) =>
            new() { FixtureId = id, StreamKey = id, GameKind = kind, GameState = state, LastUpdatedAtUtc = DateTime.UtcNow, TeamOneName = "Sand Sharks" };

        var list = ModelTranslator.Translate([Stored("live", GameKind.Remote, StoredState.InProgress), Stored("training", GameKind.Manual, StoredState.SetupCompleted)]).ToList();

        // Stored Remote maps to hub Remote and Manual maps to Manual, and each state keeps its
        // name.
        Assert.Equal([(HubGameKind.Remote, UiGameState.InProgress), (HubGameKind.Manual, UiGameState.SetupCompleted)], list.Select(g => (g.GameKind, g.GameState)));
        // A stored Cancelled state is expected to throw ArgumentOutOfRangeException. ToList
        // enumerates inside the lambda, so the throw is caught there whether Translate maps
        // eagerly or on enumeration.
        Assert.Throws<ArgumentOutOfRangeException>(() => ModelTranslator.Translate([Stored("old", GameKind.Manual, StoredState.Cancelled)]).ToList());
    }

    [Fact]
    public void A_training_game_is_generated_with_the_chosen_disciplines_ruleset_and_replays_into_a_set_up_game()
    {
        // This beach ruleset is the other choice offered to the generator, which must pick the
        // snow ruleset over it.
        var beach = new Ruleset { DisciplineType = VolleyballDiscipline.Beach };
        // The snow ruleset is the fixture's own stored ruleset with its discipline changed, so it
        // is complete. Assert.Same below checks that the generator passes on this very instance.
        var snow = _set.Game.Store.Load(ScoresheetFixture.FixtureId).OfType<RulesetUpdatedEvent>().Single().Ruleset;
        snow.DisciplineType = VolleyballDiscipline.Snow;
        var generator = new TrainingGameGenerator(new LeagueRulesetProvider(new LeagueRuleset { DisciplineRulesets = [beach, snow] }));

        var events = generator.GenerateTrainingGameEvents("training-1", UiDiscipline.Snow);
        // The generated events are replayed into a fresh container with no extra registrations.
        // The shared action aggregator's value for the training fixture then supplies the setup.
        var setup = _set.Open(_ => { }, events: events).Resolve<ISharedActionAggregator>().GetSharedValue("training-1").Setup;

        Assert.Equal((QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameState.SetupCompleted, "Spiked Punch"), (setup.GameState, setup.TeamOneDetails.Name));
        Assert.Same(snow, events.OfType<RulesetUpdatedEvent>().Single().Ruleset);
        var teams = events.OfType<TeamDetailsUpdatedEventV2>().Single();
        // Team one is expected to have home advantage, and each team's single staff member is
        // expected to carry that team's own id.
        Assert.Equal((TeamAdvantage.Home, TeamId.TeamOne, TeamId.TeamTwo),
            (teams.TeamOneDetails.TeamAdvantage, teams.TeamOneDetails.Staff.Single().TeamId, teams.TeamTwoDetails.Staff.Single().TeamId));
    }
}
