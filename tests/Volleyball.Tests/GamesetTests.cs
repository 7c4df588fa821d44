/*
 * Drives the set commands through ScoresheetFixture under a five-set ruleset and checks the events
 * they store. The constructor puts the ruleset into the static GameRuleset and also sends it with
 * the game details. The Collection attribute places the class in the GameRuleset collection, so
 * xUnit runs it serially with the other classes that set that static. xUnit creates a new instance
 * for each test, so each test starts from an empty event stream.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.LiveStats.Domain;
using Xunit;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class GamesetTests
{
    private readonly ScoresheetFixture _game = new();

    public GamesetTests()
    {
        GameRuleset.Ruleset = new Ruleset { NumberOfSets = 5 };
        _game.Send(r => new UpdateGameDetailsCommandHandler(r), new UpdateGameDetailsCommand
        {
            GameDetails = new GameDetails(),
            Ruleset = new Ruleset { NumberOfSets = 5 },
            Officials = new List<Official>()
        });
    }

    /// <summary>
    /// Demands exactly one GamesetInitializedEvent among the events the command stored.
    /// </summary>
    private GamesetInitializedEvent NextGameset() =>
        _game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand())
            .OfType<GamesetInitializedEvent>().Single();

    /// <summary>
    /// Returns every ended event and may return none, which the theory below relies on.
    /// </summary>
    private GamesetEndedEvent[] EndGameset(TeamId? winner, ReasonOfEnding reason = default) =>
        _game.Send(r => new EndGamesetCommandHandler(r), new EndGamesetCommand { Winner = winner, Reason = reason })
            .OfType<GamesetEndedEvent>().ToArray();

    [Fact]
    public void SetWon_EndsTheSetWithTheWinner()
    {
        NextGameset();

        var ended = Assert.Single(EndGameset(TeamId.TeamTwo));

        Assert.Equal(1, ended.GamesetNumber);
        Assert.Equal(TeamId.TeamTwo, ended.Winner);
    }

    /// <summary>
    /// Each row starts setsPlayed sets without ending any, then ends the current set with no
    /// winner. Counts 1 and 3 give one ended event won by TeamOne. Counts 4 and 5 give no events at
    /// all.
    /// </summary>
    [Theory]
    [InlineData(1, true)]
    [InlineData(3, true)]
    [InlineData(4, false)]
    [InlineData(5, false)]
    public void SetEnd_WithoutWinner_EndsOnlyEarlySetsForTeamOne(int setsPlayed, bool ended)
    {
        for (var set = 1; set <= setsPlayed; set++)
        {
            NextGameset();
        }

        var events = EndGameset(null);

        Assert.Equal(ended, events.Any(e => e.Winner == TeamId.TeamOne));
        Assert.Equal(ended ? 1 : 0, events.Length);
    }

    /// <summary>
    /// After set 1 ends by forfeit, the next set is numbered 3. After a regular end it is numbered
    /// 2. Neither is a tiebreak.
    /// </summary>
    [Theory]
    [InlineData(ReasonOfEnding.Forfeit, 3)]
    [InlineData(ReasonOfEnding.RegularEnd, 2)]
    public void NextSet_AfterForfeitSkipsANumber(ReasonOfEnding reason, int expectedNumber)
    {
        NextGameset();
        EndGameset(TeamId.TeamOne, reason);

        var next = NextGameset();

        Assert.Equal(expectedNumber, next.GamesetNumber);
        Assert.False(next.IsTiebreak);
    }

    [Fact]
    public void NextSet_NumberedLikeTheSetCount_IsTheTiebreak()
    {
        // Four initializations bring the count to 4, so the next set is set 5, which equals
        // NumberOfSets.
        for (var set = 1; set < 5; set++)
        {
            NextGameset();
        }

        Assert.True(NextGameset().IsTiebreak);
    }

    [Fact]
    public void ConfirmSet_BeforeItEnded_IsRefused()
    {
        NextGameset();

        // Set 1 is initialized but not ended, so confirming it throws. The error code is the
        // integer value of GamesetNotEnded.
        var error = Assert.Throws<DomainException>(() =>
            _game.Send(r => new ConfirmGamesetCommandHandler(r), new ConfirmGamesetCommand()));

        Assert.Equal((int)ErrorCodes.Gameset.GamesetNotEnded, error.Code);
    }
}
