/*
 * Tests the score read model, built on the Game stream with the tie-not-a-lead-change calculator.
 * Each test starts from a fixture with only the FIBA rules published. Tests publish registered
 * field goals and free throws, sometimes removing or moving one, and read the current score or
 * lead statistics. No shot is allocated to a player.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.ScoreAggregator;
using Xunit;

namespace Basketball.Aggregators.Tests;

public class ScoreTests
{
    private readonly Game _game = new();
    private readonly ScoreReadModelAggregator _score;

    public ScoreTests()
    {
        _score = new ScoreReadModelAggregator(_game.Stream, new TieNotAsALeadChangeCalculator());
        _game.Start();
        _game.Publish(Game.FibaRules());
    }

    /// <summary>
    /// Only the registration is published. The score needs no allocation, and the shot's value
    /// comes from its location's Points.
    /// </summary>
    private void FieldGoal(int id, TeamIdDto team, bool made, ScoringPointsDto points) =>
        _game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = id, GameTime = Game.At(1, 9), TeamId = team, Succeeded = made,
            Location = new CourtLocationInfoDto { Points = points }
        });

    private void FreeThrow(int id, TeamIdDto team, bool made) =>
        _game.Publish(new FreeThrowRegisteredEventDto { GameActionId = id, GameTime = Game.At(1, 8), TeamId = team, Succeeded = made, PlayerId = 7 });

    [Fact]
    public void Score_counts_made_field_goals_by_their_location_and_made_free_throws_and_drops_removed_actions()
    {
        // Team one: a made three, so 3. Team two: a made two plus a made free throw, so 3. The
        // missed three and the missed free throw add nothing.
        FieldGoal(1, TeamIdDto.Team1, true, ScoringPointsDto.Three);
        FieldGoal(2, TeamIdDto.Team2, true, ScoringPointsDto.Two);
        FieldGoal(3, TeamIdDto.Team2, false, ScoringPointsDto.Three);
        FreeThrow(4, TeamIdDto.Team2, true);
        FreeThrow(5, TeamIdDto.Team1, false);

        var score = _score.GetCurrentScore(Game.FixtureId);
        Assert.Equal((3, 3), (score.Team1Score, score.Team2Score));

        // Removing action 1 takes away team one's three, leaving 0 to 3.
        _game.Publish(new GameActionRemovedEventDto { GameActionId = 1 });

        score = _score.GetCurrentScore(Game.FixtureId);
        Assert.Equal((0, 3), (score.Team1Score, score.Team2Score));
    }

    [Theory]
    [InlineData(true, ScoringPointsDto.Three, 3)]
    [InlineData(true, ScoringPointsDto.Two, 2)]
    [InlineData(false, ScoringPointsDto.Three, 0)]
    public void A_moved_field_goal_is_revalued_by_its_new_location_only_when_made(bool made, ScoringPointsDto newPoints, int expected)
    {
        // The shot starts at the other value: a Two when the new location is a Three, and a Three
        // otherwise. So the modification always changes the value. A miss stays 0 either way.
        FieldGoal(1, TeamIdDto.Team1, made, newPoints == ScoringPointsDto.Three ? ScoringPointsDto.Two : ScoringPointsDto.Three);

        _game.Publish(new GameActionFieldLocationModifiedEventDto { GameActionId = 1, Location = new CourtLocationInfoDto { Points = newPoints } });

        Assert.Equal(expected, _score.GetCurrentScore(Game.FixtureId).Team1Score);
    }

    [Fact]
    public void A_lead_held_when_the_time_range_starts_counts_as_lead_time_from_its_start()
    {
        FieldGoal(1, TeamIdDto.Team1, true, ScoringPointsDto.Three);

        // The range is all of period 2, from 10:00 down to 0:00, and the only basket came in
        // period 1. Team one therefore leads through the whole range: 10 minutes of lead and no
        // time tied.
        var stats = _score.GetScoringStatistics(Game.FixtureId, new MatchTimeRange
        {
            From = new PeriodTime(2, false, TimeSpan.FromMinutes(10)),
            To = new PeriodTime(2, false, TimeSpan.Zero)
        });

        Assert.Equal((TimeSpan.FromMinutes(10), TimeSpan.Zero), (stats.Team1.TimeWithLeadRounded, stats.TimeTiedRounded));
    }
}
