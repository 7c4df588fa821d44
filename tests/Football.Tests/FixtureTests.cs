/*
 * Tests drive the football Fixture aggregate with the same calls the command handlers make, then
 * check the events it raises or the actions it records. KickedOff builds a game that is set up and
 * kicked off, then clears its transaction events. Each test therefore sees only the events raised
 * by its own calls, read from TransactionEvents, or the actions stored in ActionLog.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using Xunit;
using Player = QuadeTra.LiveStats.Football.Domain.Setup.Player;
using Rules = QuadeTra.LiveStats.Football.Domain.Setup.Rules;

namespace Football.Tests;

// The football game aggregate (117 Fixture): setup, kick-off, then goals, cards and substitutions
// as the command handlers call it, each raising its events.
public class FixtureTests
{
    /// <summary>
    /// A fixed UTC instant is passed as the wall-clock time of every call, so no result depends on
    /// the machine clock.
    /// </summary>
    private static readonly DateTime Now = new(2026, 1, 1, 15, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Every action is recorded at the same game-clock offset, and no assertion reads it.
    /// </summary>
    private static readonly TimeSpan Minute10 = TimeSpan.FromMinutes(10);

    // Team one has players 1..12, the first eleven start; player 1 keeps goal.
    private static Player[] Squad(int first) => Enumerable.Range(first, 12).Select(id => new Player(id, null, null, "N", "S" + id,
        null, null, null, "ENG", id.ToString(), id == first ? PlayingPosition.GoalKeeper : null, false, true, id < first + 11, null, null)).ToArray();

    /// <summary>
    /// The calls run in order: rules, then players, then setup confirmation, then the kick-off team
    /// choice, then kick-off.
    /// </summary>
    private static Fixture KickedOff()
    {
        var fixture = new Fixture("f1");
        fixture.UpdateRules(new Rules(2, TimeSpan.FromMinutes(45), TimeSpan.FromMinutes(15), false, false, 11, 5,
            TimeSpan.FromMinutes(15), TimeSpan.Zero, TimeSpan.Zero, null, false, false), false);
        // Squad(1) and Squad(101) give disjoint ids, 1..12 and 101..112. Starters are 1..11 and
        // 101..111, the substitutes are 12 and 112, and id 99 belongs to neither team.
        fixture.UpdatePlayers(Squad(1), Squad(101), false);
        fixture.ConfirmGameSetup(Now, false);
        fixture.ChooseTeamForKickOff(Now, TeamId.TeamOne);
        fixture.KickOffGame(Now);
        // Clearing here makes Assert.Single and Assert.Empty in the tests count only events raised
        // after kick-off.
        fixture.ClearTransactionEvents();
        return fixture;
    }

    [Fact]
    public void Second_yellow_for_the_same_player_becomes_a_second_yellow_card()
    {
        var fixture = KickedOff();
        // The value AwardCard returns is the card that AllocateCardToTeamMemberWithRecalculation
        // gives to starter 7.
        fixture.AllocateCardToTeamMemberWithRecalculation(fixture.AwardCard(Minute10, Now, TeamId.TeamOne, CardType.Yellow), 7);
        // Without this clear, the first card's CardTypeAssignedEvent would also be counted, and
        // Assert.Single would fail.
        fixture.ClearTransactionEvents();
        fixture.AllocateCardToTeamMemberWithRecalculation(fixture.AwardCard(Minute10, Now, TeamId.TeamOne, CardType.Yellow), 7);
        var assigned = Assert.Single(fixture.TransactionEvents.OfType<CardTypeAssignedEvent>());
        // The second yellow for the same player 7 is recalculated to SecondYellow, while its
        // initial type stays Yellow.
        Assert.Equal((CardType.Yellow, CardType.SecondYellow), (assigned.InitialCardType, assigned.RecalculatedCardType));
    }

    [Fact]
    public void Substitute_coming_on_is_registered()
    {
        var fixture = KickedOff();
        // Player 12 is team one's only substitute, and isOut false means he comes on.
        fixture.RegisterSubstitution(Minute10, Now, TeamId.TeamOne, 12, false);
        var registered = Assert.Single(fixture.TransactionEvents.OfType<SubstitutionRegisteredEvent>());
        Assert.Equal((TeamId.TeamOne, 12, false), (registered.TeamId, registered.PlayerId, registered.IsOut));
    }

    [Fact]
    public void Inserted_shot_keeps_its_outcome()
    {
        var fixture = KickedOff();
        // The shot is positioned after whatever action id is last in the log at this point.
        var after = new QuadeTra.LiveStats.Football.Domain.Actions.GameActionRelativePosition(fixture.ActionLog.EnumerateActionIds().Last(), RelativeOrder.After);
        // InsertShot returns the new action's id, which the assertion uses to look the shot up in
        // the log.
        var shotId = fixture.InsertShot(after, Now, Minute10, TeamId.TeamOne, 9, ShotOutcome.Blocked, null, null, null, null, false);
        Assert.Equal(ShotOutcome.Blocked, fixture.ActionLog.GetGameAction<QuadeTra.LiveStats.Football.Domain.Actions.Shots.Shot>(shotId).ShotOutcome);
    }

    [Fact]
    public void Delete_event_of_a_video_review_names_its_fixture()
    {
        var fixture = KickedOff();
        // The review is built directly rather than through the fixture; the fixture only supplies
        // the first available period from its rules.
        var review = new QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee.VarAction(3,
            new QuadeTra.LiveStats.Football.Domain.Clocks.GameTime(fixture.Rules.AvailablePeriods[0], Minute10, Now));
        Assert.Equal("f1", review.CreateDeleteEvent("f1", Now).FixtureId);
    }

    [Theory]
    [InlineData(5, false)] // a starter is already on the pitch
    [InlineData(12, true)] // a substitute is not on the pitch yet
    [InlineData(99, false)] // not a player of the team
    public void Substitution_that_does_not_fit_the_pitch_is_refused(int playerId, bool isOut)
    {
        var fixture = KickedOff();
        Assert.Throws<DomainException>(() => fixture.RegisterSubstitution(Minute10, Now, TeamId.TeamOne, playerId, isOut));
        // A refused substitution must leave no transaction event behind, not even a partial one.
        Assert.Empty(fixture.TransactionEvents);
    }
}
