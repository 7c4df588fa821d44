/*
 * Builds a fixture in memory, kicks it off and hands it to the handlers under test through a
 * one-fixture repository, so each test reads back exactly the events a command produced. Setup
 * events are cleared before any command is sent, so Stored holds only what the handler stored. A
 * refused command shows as an exception, an empty Stored and one counted Reset. The theories at
 * the end call the static validation rules directly and count "no exception" as valid.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Football.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Cards;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using Xunit;
using InjuryTimeAction = QuadeTra.LiveStats.Football.Domain.Clocks.InjuryTimeAction;
using Player = QuadeTra.LiveStats.Football.Domain.Setup.Player;
using Rules = QuadeTra.LiveStats.Football.Domain.Setup.Rules;

namespace Football.Tests;

// Football commands (076) sent through their handlers (137) into the game aggregate (117 Fixture).
public class CommandHandlersTests
{
    /// <summary>
    /// A fixed UTC instant makes every timestamp repeatable; commands are stamped ten minutes after
    /// it.
    /// </summary>
    private static readonly DateTime Now = new(2026, 1, 1, 15, 0, 0, DateTimeKind.Utc);

    // Holds one fixture; Store keeps the events the handler raised, Reset counts the roll-backs.
    private sealed class OneFixtureRepository(Fixture fixture) : IAggregateRepository<Fixture, string>
    {
        /// <summary>
        /// Accumulates every transaction event from every Store call, in order.
        /// </summary>
        public List<object> Stored { get; } = new();
        public int Resets { get; private set; }
        /// <summary>
        /// The ids are ignored and the one instance is returned, so changes a handler makes are
        /// visible through the fixture the test already holds.
        /// </summary>
        public Fixture Get(string fixtureId, string aggregateId) => fixture;
        public void Store(AggregateRoot<string> aggregate)
        {
            // The events are copied and then cleared from the aggregate, so a second Store does
            // not add them twice.
            Stored.AddRange(aggregate.TransactionEvents);
            aggregate.ClearTransactionEvents();
        }
        public void Reset(string fixtureId, string aggregateId) => Reset();
        /// <summary>
        /// Only counts; the fixture's state is left as it is.
        /// </summary>
        public void Reset() => Resets++;
    }

    /// <summary>
    /// Gives twelve players with consecutive ids: Squad(1) yields 1–12 and Squad(101) yields
    /// 101–112. The first id is the goalkeeper. The flag built from id &lt; first + 11 is true for
    /// the first eleven ids and false for the twelfth.
    /// </summary>
    private static Player[] Squad(int first) => Enumerable.Range(first, 12).Select(id => new Player(id, null, null, "N", "S" + id,
        null, null, null, "ENG", id.ToString(), id == first ? PlayingPosition.GoalKeeper : null, false, true, id < first + 11, null, null)).ToArray();

    private static OneFixtureRepository KickedOff(bool canUsePenaltyShootOuts = false)
    {
        var fixture = new Fixture("f1");
        // The only varying setting is canUsePenaltyShootOuts, which shootout tests turn on.
        fixture.UpdateRules(new Rules(2, TimeSpan.FromMinutes(45), TimeSpan.FromMinutes(15), false, canUsePenaltyShootOuts, 11, 5,
            TimeSpan.FromMinutes(15), TimeSpan.Zero, TimeSpan.Zero, null, false, false), false);
        // Team one gets ids 1–12 and team two gets 101–112, which is why later commands name
        // players 5 and 7 for team one and 105 for team two.
        fixture.UpdatePlayers(Squad(1), Squad(101), false);
        fixture.ConfirmGameSetup(Now, false);
        fixture.ChooseTeamForKickOff(Now, TeamId.TeamOne);
        fixture.KickOffGame(Now);
        // Clearing the setup events keeps them out of Stored, so assertions see only what the
        // command under test produced.
        fixture.ClearTransactionEvents();
        return new OneFixtureRepository(fixture);
    }

    private static void Send(ICommandHandler handler, QuadeTra.LiveStats.Football.Domain.Commands.FootballCommandBase command)
    {
        // The fixture id must be "f1" to match KickedOff. The timestamp is Now plus ten minutes.
        command.FixtureId = "f1";
        command.TimeStampUtc = Now.AddMinutes(10);
        handler.Execute(command);
    }

    [Fact]
    public void Add_goal_command_adds_the_goal_and_hands_the_ball_to_the_opponent()
    {
        var repository = KickedOff();
        Send(new AddGoalCommandHandler(repository), new AddGoalCommand { GoalForTeam = TeamId.TeamTwo, GameTime = TimeSpan.FromMinutes(10) });
        Assert.Contains(repository.Stored, e => e is GoalAddedEvent g && g.GoalForTeam == TeamId.TeamTwo);
    }

    [Fact]
    public void Add_goal_command_without_team_is_refused_and_nothing_is_stored()
    {
        var repository = KickedOff();
        // TeamId.None makes the handler throw a DomainException.
        Assert.Throws<DomainException>(() => Send(new AddGoalCommandHandler(repository), new AddGoalCommand { GoalForTeam = TeamId.None }));
        Assert.Empty(repository.Stored);
        // After the failure the handler resets the aggregate once instead of storing events.
        Assert.Equal(1, repository.Resets);
    }

    [Fact]
    public void Add_free_kick_command_adds_the_free_kick_for_the_team()
    {
        var repository = KickedOff();
        Send(new AddFreeKickCommandHandler(repository), new AddFreeKickCommand { TeamId = TeamId.TeamOne, GameTime = TimeSpan.FromMinutes(10) });
        Assert.Contains(repository.Stored, e => e is FreeKickAddedEvent f && f.TeamId == TeamId.TeamOne);
    }

    // A first shootout kick (a miss) straight into the log, for the shootout commands to work on.
    private static (OneFixtureRepository, int) WithShootoutKick()
    {
        var repository = KickedOff(canUsePenaltyShootOuts: true);
        var fixture = repository.Get("f1", "f1");
        // The kick is positioned after the last action currently in the log.
        var after = new QuadeTra.LiveStats.Football.Domain.Actions.GameActionRelativePosition(fixture.ActionLog.EnumerateActionIds().Last(), RelativeOrder.After);
        // A missed kick (ShotOff) by player 5 of team one; the returned id is the one the shootout
        // commands edit or insert after.
        var kickId = fixture.InsertPenaltyShootout(Now, TeamId.TeamOne, 5, PenaltyOutcome.ShotOff, null, null, false, 0, "wide", after, null, null);
        fixture.ClearTransactionEvents();
        return (repository, kickId);
    }

    [Fact]
    public void Edit_penalty_shootout_command_stores_a_scored_kick_as_not_saved()
    {
        var (repository, kickId) = WithShootoutKick();
        Send(new EditPenaltyShootoutCommandHandler(repository), new EditPenaltyShootoutCommand { GameActionId = kickId,
            GameAction = new PenaltyShootoutKickAction { TeamId = TeamId.TeamOne, PlayerId = 5, Outcome = PenaltyOutcome.Goal } });
        // Exactly one edited event is stored, and a kick changed to a goal is marked as not saved.
        Assert.False(Assert.Single(repository.Stored.OfType<PenaltyShootoutEditedEvent>()).WasSaved);
    }

    [Fact]
    public void Insert_penalty_shootout_command_stores_a_scored_kick_as_not_saved()
    {
        var (repository, kickId) = WithShootoutKick();
        Send(new InsertPenaltyShootoutCommandHandler(repository), new InsertPenaltyShootoutCommand { GameActionRelativePosition = new() { GameActionId = kickId, Order = RelativeOrder.After },
            GameAction = new PenaltyShootoutKickAction { TeamId = TeamId.TeamTwo, PlayerId = 105, Outcome = PenaltyOutcome.Goal, GameTime = TimeSpan.FromMinutes(90) } });
        Assert.False(Assert.Single(repository.Stored.OfType<PenaltyShootoutInsertedEvent>()).WasSaved);
    }

    [Fact]
    public void Allocate_card_command_allocates_the_booking_to_the_player()
    {
        var repository = KickedOff();
        var fixture = repository.Get("f1", "f1");
        // The card is awarded without a team member; AwardCard returns the booking's action id for
        // the allocation command.
        var bookingId = fixture.AwardCard(TimeSpan.FromMinutes(10), Now, TeamId.TeamOne, CardType.Yellow);
        fixture.ClearTransactionEvents();
        Send(new AllocateCardToTeamMemberCommandHandler(repository, new FootballAllocateCardToTeamMemberCommandValidation()),
            new AllocateCardToTeamMemberCommand { GameActionId = bookingId, TeamMemberId = 7 });
        Assert.Contains(repository.Stored, e => e is CardAllocatedToTeamMemberEvent c && c.TeamMemberId == 7);
    }

    [Fact]
    public void Injury_time_commands_add_and_edit_the_injury_time_under_the_international_rules()
    {
        var repository = KickedOff();
        var fixture = repository.Get("f1", "f1");
        Send(new AddInjuryTimeCommandHandler(repository, new FootballAddInjuryTimeCommandValidation()),
            new AddInjuryTimeCommand { GameTime = TimeSpan.FromMinutes(44), InjuryTime = TimeSpan.FromMinutes(2) });
        // The single injury-time action created by the add command supplies the id that the edit
        // targets.
        var id = fixture.ActionLog.OfType<InjuryTimeAction>().Single().Id;
        Send(new EditInjuryTimeCommandHandler(repository, new FootballEditInjuryTimeCommandValidation()),
            new EditInjuryTimeCommand { GameActionId = id, GameTime = TimeSpan.FromMinutes(45), InjuryTime = TimeSpan.FromMinutes(3) });

        // Single shows that the edit changed the existing action instead of adding a second one.
        var injuryTime = fixture.ActionLog.OfType<InjuryTimeAction>().Single();
        // The edited values are checked: 3 minutes of injury time at 45 minutes.
        Assert.Equal((TimeSpan.FromMinutes(3), TimeSpan.FromMinutes(45)), (injuryTime.InjuryTime, injuryTime.GameTime.Time));
    }

    [Theory]
    [InlineData(FreeKickReason.Foul, 5, 105, true)]
    [InlineData(FreeKickReason.Foul, null, 105, false)] // a foul needs the player who suffered it
    [InlineData(FreeKickReason.Offence, null, null, false)] // an offence needs the player who committed it
    [InlineData(FreeKickReason.Offside, null, 105, false)] // offside names no player
    [InlineData(FreeKickReason.Handball, null, 105, true)]
    [InlineData(FreeKickReason.Handball, 5, 105, false)] // a handball names only the player who played it
    public void Free_kick_reason_decides_which_players_it_names(FreeKickReason reason, int? suffered, int? committed, bool valid)
    {
        // Record.Exception returns null when nothing is thrown, so a null result means the rule
        // accepted the combination.
        var error = Record.Exception(() => FreeKickValidations.ValidateReason(reason, suffered, committed));
        Assert.Equal(valid, error == null);
    }

    [Theory]
    [InlineData(CardType.Red, BookingReason.ViolentConduct, true)]
    [InlineData(CardType.Red, BookingReason.Dissent, false)]
    [InlineData(CardType.Yellow, BookingReason.Dissent, true)]
    [InlineData(CardType.SecondYellow, BookingReason.Fighting, false)]
    public void Booking_reason_must_suit_the_card(CardType cardType, BookingReason reason, bool valid)
    {
        // Same pattern: the card type limits which booking reasons are accepted.
        var error = Record.Exception(() => BookingValidations.ValidateFootballBookingReason(cardType, reason));
        Assert.Equal(valid, error == null);
    }

    [Theory]
    [InlineData(null, null, true)] // a shot recorded before its outcome and zone are known
    [InlineData(ShotOutcomeZone.GoalNetTopLeft, null, false)] // a zone needs an outcome first
    public void Shot_zone_needs_an_outcome_only_when_a_zone_is_given(ShotOutcomeZone? zone, ShotOutcome? outcome, bool valid)
    {
        // A missing zone with a missing outcome passes; a zone without an outcome is refused.
        var error = Record.Exception(() => ShotValidations.ValidateOutcomeZone(zone, outcome));
        Assert.Equal(valid, error == null);
    }
}
