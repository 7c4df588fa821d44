/*
 * Exercises rally scoring through the real command handlers, plus the challenge bookkeeping on the
 * Point aggregate. ServeRally initializes the next set, serves, and returns the new rally's
 * aggregate id. Later commands name that rally. Each Send returns only the events that one command
 * stored, so the assertions see a single step.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.Domain;
using Xunit;

namespace Volleyball.Tests;

public class RallyTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test starts from an empty event
    /// stream.
    /// </summary>
    private readonly ScoresheetFixture _game = new();

    private Guid ServeRally()
    {
        _game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand());
        var events = _game.Send(r => new ServeAndStartRallyCommandHandler(r),
            new ServeAndStartRallyCommand { TeamId = TeamId.TeamOne, ServerId = 7, ServerPosition = 1 });
        // Single fails the test if the serve adds no RallyAddedEvent or more than one.
        return events.OfType<RallyAddedEvent>().Single().AggregateId;
    }

    [Fact]
    public void PointScored_AddsThePointForTheWinnerAndClosesTheRally()
    {
        var rallyId = ServeRally();

        var events = _game.Send(r => new AddPointAndCloseRallyCommandHandler(r),
            new AddPointAndCloseRallyCommand { RallyId = rallyId, WinnerTeamId = TeamId.TeamTwo });

        var point = Assert.Single(events.OfType<PointAddedEvent>());
        Assert.Equal(TeamId.TeamTwo, point.WinnerTeamId);
        Assert.Equal(rallyId, point.RallyId);
        Assert.Single(events.OfType<RallyClosedEvent>());
    }

    [Fact]
    public void PointScored_TwiceOnOneRally_IsRefused()
    {
        var rallyId = ServeRally();
        var command = new AddPointAndCloseRallyCommand { RallyId = rallyId, WinnerTeamId = TeamId.TeamOne };
        _game.Send(r => new AddPointAndCloseRallyCommandHandler(r), command);

        // The first point closed the rally, so a second point on it is refused with code
        // RallyNotStarted.
        var error = Assert.Throws<DomainException>(() =>
            _game.Send(r => new AddPointAndCloseRallyCommandHandler(r),
                new AddPointAndCloseRallyCommand { RallyId = rallyId, WinnerTeamId = TeamId.TeamTwo }));

        Assert.Equal((int)ErrorCodes.Game.RallyNotStarted, error.Code);
        // The refused command must leave the rally Completed, as the first point left it.
        Assert.Equal(RallyStatus.Completed, _game.Repository.Get<Rally>(ScoresheetFixture.FixtureId, rallyId).Status);
    }

    [Fact]
    public void ChallengeAwardingTheOtherTeam_AwardsThePointToThatTeam()
    {
        // A null rally id creates the point on its own, without any rally.
        var point = Point.AddPoint(ScoresheetFixture.FixtureId, null, TeamId.TeamOne);

        point.ChangeWinner(TeamId.TeamTwo, Guid.NewGuid());

        Assert.Equal(TeamId.TeamTwo, point.AwardedTo);
    }

    [Fact]
    public void ChallengeAddedAfterAnotherWasDeleted_DecidesTheAwardedTeam()
    {
        var point = Point.AddPoint(ScoresheetFixture.FixtureId, null, TeamId.TeamOne);
        var firstChallengeId = Guid.NewGuid();
        point.ChangeWinner(TeamId.TeamTwo, firstChallengeId);
        point.ChangeWinner(TeamId.TeamOne, Guid.NewGuid());
        // At this point team two was set by the first challenge and team one by the second, and
        // the first has just been deleted, leaving team one.
        point.DeleteChangedWinner(firstChallengeId);

        // The challenge added last is expected to decide the awarded team, whatever was deleted
        // before it.
        point.ChangeWinner(TeamId.TeamTwo, Guid.NewGuid());

        Assert.Equal(TeamId.TeamTwo, point.AwardedTo);
    }
}
