/*
 * Builds the basketball box score service the way the program wires it, on one Game stream with
 * the FIBA ruleset. Each test then publishes field goals or fouls and reads the box score of team
 * one. Setup publishes the rules, the rosters (players 1–5 for team one, 11–15 for team two) and
 * the setup and start of period 1. Shots and fouls each take two events: a registration by game
 * action id, then an allocation to a player under the same id.
 */
using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using Xunit;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Aggregators.Tests;

public class BoxScoreTests
{
    /// <summary>
    /// Returns a new FIBA LiveStats ruleset for any fixture, both as the fixture's ruleset and as
    /// the default.
    /// </summary>
    private sealed class FibaRuleset : IGameRulesetProvider
    {
        public IGameRuleset GetGameRuleset(string fixtureId) => new Fiba.LiveStatsRuleset();
        public IGameRuleset GetDefaultGameRuleset() => new Fiba.LiveStatsRuleset();
    }

    private readonly Game _game = new();
    private readonly BoxScoreService _boxScore;

    /// <summary>Wires the box score as the program registers it: action log, state and setup behind one game aggregator.</summary>
    public BoxScoreTests()
    {
        // One resolver is shared by the action log and setup aggregators. The single
        // gameAggregator feeds both the box score and its statistics service.
        var resolver = new EventV1BackwardsResolver();
        var gameAggregator = new GameAggregator(new ActionLogAggregator(_game.Stream, resolver, new FibaRuleset()),
            new GameStateAggregator(_game.Stream), new GameSetupAggregator(_game.Stream, resolver));
        _boxScore = new BoxScoreService(new PlayersOnCourtReadModelAggregator(_game.Stream), PlusMinusCalculationType.Fiba,
            gameAggregator, new StatisticsService(gameAggregator));
        // Bootstraps only after every aggregator above is constructed on the stream, then
        // publishes the fixture's setup events.
        _game.Start();
        _game.Publish(Game.FibaRules());
        // Each player's Pno equals the number passed to Id.WithLiveStats, so tests can look up
        // players 1 and 2 by number.
        _game.Publish(new TeamPlayersUpdatedEventDtoV2(Game.FixtureId, TeamIdDto.Team1,
            Enumerable.Range(1, 5).Select(p => new PlayerInfoDtoV2 { Id = Id.WithLiveStats(p), Pno = p, IsActive = true }).ToArray()));
        _game.Publish(new TeamPlayersUpdatedEventDtoV2(Game.FixtureId, TeamIdDto.Team2,
            Enumerable.Range(11, 5).Select(p => new PlayerInfoDtoV2 { Id = Id.WithLiveStats(p), Pno = p, IsActive = true }).ToArray()));
        // Period 1, 10 minutes long, and the same period for setup and start, so later actions at
        // period 1 fall inside a started period.
        var period = new PeriodInfoDto(1, TimeSpan.FromMinutes(10), false);
        _game.Publish(new PeriodSetupEventDto { ActionId = 100, Period = period });
        _game.Publish(new PeriodStartedEventDto { ActionId = 101, Period = period });
    }

    /// <summary>
    /// Every shot is a team one action at period 1 with 9 minutes left. Its value comes from the
    /// location's Points, and the allocation uses the same id so it attaches to that shot.
    /// </summary>
    private void FieldGoal(int id, long player, bool made, ScoringPointsDto points)
    {
        _game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = id, GameTime = Game.At(1, 9), TeamId = TeamIdDto.Team1, Succeeded = made,
            Location = new CourtLocationInfoDto { Points = points }
        });
        _game.Publish(new FieldGoalAllocatedToPlayerEventDto { GameActionId = id, PlayerId = player });
    }

    /// <summary>
    /// With a null player only the registration is published, so the foul stays on the team, as the
    /// coach technical does.
    /// </summary>
    private void Foul(int id, long? player, ActionSubtypeDto type)
    {
        _game.Publish(new FoulRegisteredEventDto { GameActionId = id, GameTime = Game.At(1, 8), TeamId = TeamIdDto.Team1, FoulType = type });
        if (player != null)
            _game.Publish(new FoulAllocatedEventDto { GameActionId = id, PlayerId = player });
    }

    [Fact]
    public void Box_score_counts_each_players_shots_and_points_and_adds_them_up_for_the_team()
    {
        // Player 1 makes a three and misses a two, giving 3 points. Player 2 makes a two, giving
        // 2. The team total is 3 + 2 = 5.
        FieldGoal(1, 1, true, ScoringPointsDto.Three);
        FieldGoal(2, 1, false, ScoringPointsDto.Two);
        FieldGoal(3, 2, true, ScoringPointsDto.Two);

        var team = _boxScore.GetBoxScore(Game.FixtureId).Team1BoxScore;

        Assert.Equal((3, 2), (team.GetPlayerBoxScoreEntry(1).Points, team.GetPlayerBoxScoreEntry(2).Points));
        Assert.Equal(5, team.Points);
    }

    [Fact]
    public void Fouls_are_counted_by_kind_coach_fouls_stand_on_the_team_and_fights_count_nowhere()
    {
        Foul(1, 1, ActionSubtypeDto.Personal);
        Foul(2, 1, ActionSubtypeDto.Technical);
        Foul(3, 1, ActionSubtypeDto.Offensive);
        Foul(4, 1, ActionSubtypeDto.Unsportsmanlike);
        Foul(5, null, ActionSubtypeDto.CoachTechnical);
        Foul(6, 1, ActionSubtypeDto.Fighting);

        var team = _boxScore.GetBoxScore(Game.FixtureId).Team1BoxScore;
        var player = team.GetPlayerBoxScoreEntry(1);

        // Player 1 commits five fouls, but the fighting foul is left out of every count: one each
        // of personal, technical and offensive, unsportsmanlike as other, total 4. The coach
        // technical makes team fouls 1 and team total 4 + 1 = 5.
        Assert.Equal((1, 1, 1, 1, 4), (player.PersonalFoulsCount, player.TechnicalFoulsCount, player.OffensiveFoulsCount, player.OtherFoulsCount, player.TotalFoulsCount));
        Assert.Equal((1, 5), (team.TeamFoulsCount, team.TotalFoulsCount));
        // Major fouls are listed in the order they were published, and the fighting foul is
        // included here even though it counts nowhere else.
        Assert.Equal([ActionSubtypeDto.Technical, ActionSubtypeDto.Unsportsmanlike, ActionSubtypeDto.CoachTechnical, ActionSubtypeDto.Fighting],
            _boxScore.GetMajorFouls(Game.FixtureId, null).Select(f => f.FoulType));
    }
}
