/*
 * Sends substitution commands through a per-test ScoresheetFixture and checks the events or domain
 * errors that come back. Each test first starts the next game set and adds a substitution. It then
 * names a team-one player out, which produces the item id that a later player-in command must
 * quote. The three cases are a normal out-then-in pair, naming a player who already came in on an
 * item, and a player-in on an item that never had a player out.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.Domain;
using Xunit;

namespace Volleyball.Tests;

public class SubstitutionTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for every test, so each test works on a game of its
    /// own.
    /// </summary>
    private readonly ScoresheetFixture _game = new();

    /// <summary>
    /// Starts the next game set, then adds a substitution and returns the aggregate id of its
    /// SubstitutionAddedEvent. Single throws if the handler raised no such event or more than one.
    /// </summary>
    private Guid AddSubstitution()
    {
        _game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand());
        var events = _game.Send(r => new AddSubstitutionCommandHandler(r), new AddSubstitutionCommand());
        return events.OfType<SubstitutionAddedEvent>().Single().AggregateId;
    }

    /// <summary>
    /// Names a team-one player out and returns the new item id from the one
    /// PlayerSubstitutedOutEvent. A DomainException from the handler is not caught here, so it
    /// reaches the caller, and the refusal test asserts on it directly.
    /// </summary>
    private Guid PlayerOut(Guid substitutionId, long playerId) =>
        _game.Send(r => new SetSubstitutedOutPlayerCommandHandler(r),
                new SetSubstitutedOutPlayerCommand { SubstitutionId = substitutionId, TeamId = TeamId.TeamOne, PlayerId = playerId })
            .OfType<PlayerSubstitutedOutEvent>().Single().SubstitutionItemId;

    [Fact]
    public void Substitution_TakesOnePlayerOutAndAnotherIn()
    {
        var substitutionId = AddSubstitution();
        var itemId = PlayerOut(substitutionId, 4);

        var events = _game.Send(r => new SetSubstitutedInPlayerCommandHandler(r),
            new SetSubstitutedInPlayerCommand { SubstitutionId = substitutionId, TeamId = TeamId.TeamOne, SubstitutionItemId = itemId, PlayerId = 12 });

        var playerIn = Assert.Single(events.OfType<PlayerSubstitutedInEvent>());
        Assert.Equal(12, playerIn.PlayerInId);
        Assert.Equal(itemId, playerIn.SubstitutionItemId);
    }

    [Fact]
    public void Substitution_PlayerAlreadyInAnotherItem_IsRefused()
    {
        var substitutionId = AddSubstitution();
        var firstItem = PlayerOut(substitutionId, 4);
        _game.Send(r => new SetSubstitutedInPlayerCommandHandler(r),
            new SetSubstitutedInPlayerCommand { SubstitutionId = substitutionId, TeamId = TeamId.TeamOne, SubstitutionItemId = firstItem, PlayerId = 12 });

        // Player 12 entered on the first item, so naming the same player out on this substitution
        // is expected to fail with PlayerAlreadySubstituted.
        var error = Assert.Throws<DomainException>(() => PlayerOut(substitutionId, 12));

        Assert.Equal((int)ErrorCodes.Game.PlayerAlreadySubstituted, error.Code);
    }

    [Fact]
    public void Substitution_PlayerInWithoutPlayerOut_IsRefused()
    {
        var substitutionId = AddSubstitution();

        // A fresh Guid names an item that no player-out command created, so the player-in is
        // expected to fail with SubOutPlayerNotSet.
        var error = Assert.Throws<DomainException>(() => _game.Send(r => new SetSubstitutedInPlayerCommandHandler(r),
            new SetSubstitutedInPlayerCommand { SubstitutionId = substitutionId, TeamId = TeamId.TeamOne, SubstitutionItemId = Guid.NewGuid(), PlayerId = 12 }));

        Assert.Equal((int)ErrorCodes.Game.SubOutPlayerNotSet, error.Code);
    }
}
