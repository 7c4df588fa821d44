using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using Xunit;

namespace Altavel.Tests;

/// <summary>
/// A recorded stretch of an ALTAVEL game run through the read models as the desktop joins them:
/// one event stream feeding score, players on court, box score and play-by-play.
/// </summary>
public class AggregatorTests
{
    private readonly AltavelGame _game = new();
    private readonly ScoreReadModelAggregator _score;
    private readonly PlayersOnCourtReadModelAggregator _onCourt;
    private readonly BoxScoreReadModelAggregator _boxScore;
    private readonly PlayByPlayReadModelAggregator _playByPlay;

    public AggregatorTests()
    {
        _score = new ScoreReadModelAggregator(_game.Stream);
        _onCourt = new PlayersOnCourtReadModelAggregator(_game.Stream);
        _boxScore = new BoxScoreReadModelAggregator(_game.Stream, _score, _onCourt);
        _playByPlay = new PlayByPlayReadModelAggregator(_game.Stream, _onCourt);
        _game.SetUp();
    }

    private void FieldGoal(int id, TeamIdDto team, int player, bool made, ScoringPointsDto points, CourtAreaDto area, int minutesLeft)
    {
        _game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = id, GameTime = AltavelGame.At(1, minutesLeft), TeamId = team, Succeeded = made,
            Location = new CourtLocationInfoDto { X = 50, Y = 20, Area = area, Points = points }
        });
        _game.Publish(new FieldGoalAllocatedToPlayerEventDto { GameActionId = id, PlayerId = player });
    }

    private void Foul(int id, TeamIdDto team, int? player, ActionSubtypeDto type)
    {
        _game.Publish(new FoulRegisteredEventDto { GameActionId = id, GameTime = AltavelGame.At(1, 7), TeamId = team, FoulType = type });
        if (player.HasValue)
        {
            _game.Publish(new FoulAllocatedEventDto { GameActionId = id, PlayerId = player });
        }
    }

    /// <summary>A three with an assist, a missed two and its rebound, a two in the paint, two fouls and a free throw.</summary>
    private void PlayOpeningMinutes()
    {
        FieldGoal(1, TeamIdDto.Team1, 1, true, ScoringPointsDto.Three, CourtAreaDto.OutsideCenter, 9);
        _game.Publish(new AssistRegisteredEventDto { GameActionId = 2, ShotId = 1, PlayerId = 2 });
        FieldGoal(3, TeamIdDto.Team2, 11, false, ScoringPointsDto.Two, CourtAreaDto.InsideLeft, 8);
        _game.Publish(new ReboundRegisteredEventDto { GameActionId = 4, ShotId = 3, GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team1, PlayerId = 3 });
        FieldGoal(5, TeamIdDto.Team1, 3, true, ScoringPointsDto.Two, CourtAreaDto.InThePaint, 7);
        Foul(6, TeamIdDto.Team2, 12, ActionSubtypeDto.Shooting);
        Foul(7, TeamIdDto.Team2, null, ActionSubtypeDto.CoachTechnical);
        _game.Publish(new FreeThrowRegisteredEventDto
        {
            GameActionId = 8, GameTime = AltavelGame.At(1, 7), TeamId = TeamIdDto.Team1, PlayerId = 1, Succeeded = true, FoulId = 7
        });
    }

    [Fact]
    public void BoxScoreFiguresFollowTheRecordedEvents()
    {
        PlayOpeningMinutes();

        var boxScore = _boxScore.GetBoxScore(AltavelGame.FixtureId);

        var team1 = boxScore.Team1BoxScore;
        Assert.Equal(6, team1.Points);
        var shooter = team1.GetPlayerBoxScoreEntry(1);
        Assert.Equal((4, 1, 1), (shooter.Points, shooter.ThreePointShots.MadeShotsCount, shooter.FreeThrows.MadeShotsCount));
        Assert.Equal(1, team1.GetPlayerBoxScoreEntry(2).AssistsCount);
        var rebounder = team1.GetPlayerBoxScoreEntry(3);
        Assert.Equal((1, 2), (rebounder.DefensiveReboundsCount, rebounder.PointsInThePaint));

        var team2 = boxScore.Team2BoxScore;
        Assert.Equal(1, team2.GetPlayerBoxScoreEntry(12).PersonalFoulsCount);
        Assert.Equal(1, team2.TeamFoulsCount);
        Assert.Equal(1, team2.GetAllPlayersBoxScoreEntires().Sum(p => p.TotalFoulsCount));
    }

    [Fact]
    public void OffensiveEfficiencyCountsAPlayerWithoutFreeThrows()
    {
        PlayOpeningMinutes();

        Assert.Equal(1.0, _boxScore.GetBoxScore(AltavelGame.FixtureId).Team1BoxScore.GetPlayerBoxScoreEntry(3).OffensiveEfficiency);
    }

    [Fact]
    public void PlayByPlayCarriesTheRunningScoreAndTheFoulKinds()
    {
        PlayOpeningMinutes();

        var period = Assert.Single(_playByPlay.GetPlayByPlay(AltavelGame.FixtureId).PeriodsPlayByPlay);

        Assert.Equal(5, period.Team1Starters.Length);
        var made = period.GameActions.OfType<Shot>().Where(s => s.Succeeded).ToList();
        Assert.Equal(new[] { (3, 0), (5, 0), (6, 0) }, made.Select(s => (s.Team1Score, s.Team2Score)));
        var fouls = period.GameActions.OfType<Foul>().ToList();
        Assert.Equal(new[] { FoulType.Shooting, FoulType.CoachTechnical }, fouls.Select(f => f.Type));
        Assert.True(period.GameActions.OfType<FieldGoal>().Single(f => f.Id == 5).InThePaint);
    }

    [Fact]
    public void MovingAMadeShotIntoALaterPeriodRecountsTheShotsInBetween()
    {
        PlayOpeningMinutes();
        _game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = 20, GameTime = AltavelGame.At(2, 9), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { X = 50, Y = 20, Area = CourtAreaDto.InThePaint, Points = ScoringPointsDto.Two }
        });
        _game.Publish(new GameActionsMovedEventDto { GameEventIds = [1], TargetEventIdToInsertAfter = 20 });

        var scores = _playByPlay.GetPlayByPlay(AltavelGame.FixtureId).PeriodsPlayByPlay
            .SelectMany(p => p.GameActions).OfType<Shot>().Where(s => s.Succeeded).ToDictionary(s => s.Id, s => s.Team1Score);
        Assert.Equal((2, 3, 5, 8), (scores[5], scores[8], scores[20], scores[1]));
    }

    [Fact]
    public void ScoreFollowsRemovalsAndLocationChanges()
    {
        PlayOpeningMinutes();
        Assert.Equal((6, 0), Score());

        _game.Publish(new GameActionRemovedEventDto { GameActionId = 1 });
        Assert.Equal((3, 0), Score());

        _game.Publish(new GameActionFieldLocationModifiedEventDto
        {
            GameActionId = 5, Location = new CourtLocationInfoDto { Area = CourtAreaDto.OutsideLeft, Points = ScoringPointsDto.Three }
        });
        Assert.Equal((4, 0), Score());
    }

    [Fact]
    public void ShotsWithoutTheMissedOnesKeepTheMadeFreeThrow()
    {
        PlayOpeningMinutes();

        var shots = _score.GetShots(AltavelGame.FixtureId, null, [1, 2, 3, 4, 5], [11, 12, 13, 14, 15], true, false, false, true);

        Assert.Equal(new[] { (3, true), (1, true) }, shots.Team1Shots.Select(s => (s.Points, s.IsMade)));
    }

    private (int, int) Score()
    {
        var score = _score.GetCurrentScore(AltavelGame.FixtureId);
        return (score.Team1Score, score.Team2Score);
    }

    [Fact]
    public void SubstitutionChangesThePlayersOnCourt()
    {
        FieldGoal(1, TeamIdDto.Team1, 1, true, ScoringPointsDto.Two, CourtAreaDto.InThePaint, 9);
        _game.Publish(new SubstitutionGroupRegisteredEventDto
        {
            GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team1, SubstitutionGroupId = Guid.NewGuid(),
            PlayerSubstitutions =
            [
                new PlayerSubstitutionDto { SubstitutionId = 2, Type = SubstitutionTypeDto.Out, PlayerId = 1 },
                new PlayerSubstitutionDto { SubstitutionId = 3, Type = SubstitutionTypeDto.In, PlayerId = 6 }
            ]
        });
        FieldGoal(4, TeamIdDto.Team1, 6, true, ScoringPointsDto.Two, CourtAreaDto.InThePaint, 7);

        Assert.Contains(1, _onCourt.GetPlayersOnCourt(AltavelGame.FixtureId, 1)[TeamIdDto.Team1]);
        var later = _onCourt.GetPlayersOnCourt(AltavelGame.FixtureId, 4)[TeamIdDto.Team1];
        Assert.Equal(new[] { 2, 3, 4, 5, 6 }, later.OrderBy(p => p));
    }

    [Fact]
    public void SubstitutionInsertedAfterASubstitutionStartsFromItsLineUp()
    {
        FieldGoal(1, TeamIdDto.Team1, 1, true, ScoringPointsDto.Two, CourtAreaDto.InThePaint, 9);
        _game.Publish(new SubstitutionGroupRegisteredEventDto
        {
            GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team1, SubstitutionGroupId = Guid.NewGuid(),
            PlayerSubstitutions = [new PlayerSubstitutionDto { SubstitutionId = 2, Type = SubstitutionTypeDto.In, PlayerId = 6 }]
        });
        FieldGoal(3, TeamIdDto.Team1, 6, true, ScoringPointsDto.Two, CourtAreaDto.InThePaint, 7);
        _game.Publish(new SubstitutionGroupInsertedEventDto
        {
            Position = new GameActionRelativePositionDto { GameActionId = 2, Order = RelativeOrderDto.After },
            GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team1, SubstitutionGroupId = Guid.NewGuid(),
            PlayerSubstitutions = [new PlayerSubstitutionDto { SubstitutionId = 4, Type = SubstitutionTypeDto.Out, PlayerId = 1 }]
        });

        Assert.Equal(new[] { 2, 3, 4, 5, 6 }, _onCourt.GetPlayersOnCourt(AltavelGame.FixtureId, 3)[TeamIdDto.Team1].OrderBy(p => p));
    }
}
