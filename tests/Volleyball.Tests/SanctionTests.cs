/*
 * Checks that player penalties award a point to the opposing team when the sanction ruleset's flag
 * is on. Each test sets the static GameRuleset with only that flag and initializes the first set,
 * then either confirms an added sanction or inserts one after an earlier action. The assertions
 * inspect only the events stored by that final command, plus the sanction read back from the
 * repository.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using Xunit;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class SanctionTests
{
    private readonly ScoresheetFixture _game = new();

    [Theory]
    [InlineData(SanctionOutcome.Penalty, true)]
    [InlineData(SanctionOutcome.Warning, false)]
    public void ConfirmedPlayerSanction_GivesThePointToTheOpponentOnlyForAPenalty(SanctionOutcome outcome, bool point)
    {
        GameRuleset.Ruleset = new Ruleset { Sanction = new SanctionRuleset { IsPlayerPenaltiesAssignPointToTheOpponentTeam = true } };
        _game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand());
        // TeamOne is sanctioned, and the new sanction's aggregate id serves as the action id for
        // the later steps.
        var sanctionId = _game.Send(r => new AddSanctionCommandHandler(r),
                new AddSanctionCommand { SanctionedTeamId = TeamId.TeamOne, SanctionOutcome = outcome })
            .OfType<SanctionAddedEvent>().Single().AggregateId;
        // The receiver is player 9, which makes this a player sanction.
        _game.Send(r => new SetSanctionReceiverCommandHandler(r),
            new SetSanctionReceiverCommand { SanctionId = sanctionId, SanctionFor = SanctionFor.Player, SanctionedPlayerId = 9 });

        var events = _game.Send(r => new ConfirmActionCommandHandler(r), new ConfirmActionCommand { ActionId = sanctionId });

        // A penalty gives exactly one point and a warning gives none. Assert.All passes on an
        // empty array, so the TeamTwo check applies only to a point that exists.
        var points = events.OfType<PointAddedEvent>().ToArray();
        Assert.Equal(point, points.Length == 1);
        Assert.All(points, p => Assert.Equal(TeamId.TeamTwo, p.WinnerTeamId));
    }

    [Fact]
    public void InsertedPlayerPenalty_PutsItsPointAfterTheSanctionInTheSameSet()
    {
        GameRuleset.Ruleset = new Ruleset { Sanction = new SanctionRuleset { IsPlayerPenaltiesAssignPointToTheOpponentTeam = true } };
        _game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand());

        // AfterActionId is a new Guid that matches no stored action, and the sanction goes into
        // set 1.
        var events = _game.Send(r => new InsertSanctionCommandHandler(r), new InsertSanctionCommand
        {
            AfterActionId = Guid.NewGuid(), GamesetNumber = 1,
            Sanction = new SanctionContainer(TeamId.TeamOne) { SanctionFor = SanctionFor.Player, SanctionedPlayerId = 9, SanctionOutcome = SanctionOutcome.Penalty }
        });

        var sanctionId = events.OfType<SanctionInsertedEvent>().Single().AggregateId;
        // The inserted point must be placed right after the inserted sanction.
        Assert.Equal(sanctionId, events.OfType<PointInsertedEvent>().Single().AfterActionId);
        // Reading the sanction back from the repository confirms that it belongs to set 1.
        Assert.Equal(1, _game.Repository.Get<Sanction>(ScoresheetFixture.FixtureId, sanctionId).GamesetNumber);
    }
}
