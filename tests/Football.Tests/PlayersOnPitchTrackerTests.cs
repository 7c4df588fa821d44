/*
 * Drives PlayersOnPitchTracker through the domain's EventDispatcher and checks who it sees on the
 * pitch. Every test starts from the line-up sent by the constructor for fixture F1: team one has
 * starters 1 (goalkeeper) and 2 with substitutes 3 and 4 (goalkeeper), and team two has starters
 * 21 (goalkeeper) and 22. Actions are added to the Log as ids in order and then described by
 * events. Queries take that log so the tracker can walk the actions in order.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;
using Xunit;

namespace Football.Tests;

public class PlayersOnPitchTrackerTests
{
    // Test support: the domain's dispatcher as the tracker's event source, and the log as a list of ids.
    private sealed class DispatcherSource(EventDispatcher dispatcher) : IEventSource
    {
        public void Register<T>(object recipient, Action<T> handler, Func<T, bool> filter)
            where T : QuadeTra.LiveStats.DataContracts.Events.Event => dispatcher.Register(recipient, handler, filter);
    }

    private sealed class Log : List<int>, IActionLog
    {
        public IEnumerable<int> EnumerateActionIds() => this;
        /// <summary>
        /// Yields the log from the given id onward; an id that is not in the log yields nothing.
        /// </summary>
        public IEnumerable<int> EnumerateActionIdsFrom(int actionId) => this.SkipWhile(id => id != actionId);
    }

    private readonly EventDispatcher _dispatcher = new();
    private readonly Log _log = new();
    private readonly PlayersOnPitchTracker _tracker;

    public PlayersOnPitchTrackerTests()
    {
        // The fixture id provider returns F1, so events for other fixtures are expected to be
        // ignored.
        _tracker = new PlayersOnPitchTracker(() => "F1", new DispatcherSource(_dispatcher));
        Player P(int id, bool starter, PlayingPosition position = PlayingPosition.Midfielder) =>
            new() { Id = id, IsStarter = starter, Position = position };
        Send(new PlayersUpdatedEvent
        {
            TeamOnePlayers = [P(1, true, PlayingPosition.GoalKeeper), P(2, true), P(3, false), P(4, false, PlayingPosition.GoalKeeper)],
            TeamTwoPlayers = [P(21, true, PlayingPosition.GoalKeeper), P(22, true)]
        });
    }

    private void Send<T>(T @event) where T : Event
    {
        // Fills in F1 only when the event has no fixture id, so a test can still send an event for
        // another fixture.
        @event.FixtureId ??= "F1";
        _dispatcher.Send(this, @event);
    }

    private void Substitute(int actionId, int off, int on)
    {
        // The id is logged before the events that describe it. The player going off comes first,
        // then the player coming on, and only the first event carries the team.
        _log.Add(actionId);
        Send(new SubstitutionRegisteredEvent { GameActionId = actionId, TeamId = TeamId.TeamOne, PlayerId = off, IsOut = true });
        Send(new PlayerSetInSubstitutionEvent { GameActionId = actionId, PlayerId = on, IsOut = false });
    }

    [Fact]
    public void Starters_and_their_goalkeepers_come_from_the_line_up_of_the_fixture_only()
    {
        Send(new PlayersUpdatedEvent { FixtureId = "F2", TeamOnePlayers = [], TeamTwoPlayers = [] });

        var starters = _tracker.GetStarters();
        // F2's empty line-up arrives after F1's, yet the starters stay F1's.
        Assert.Equal([1, 2], starters.TeamOnePlayers.OrderBy(i => i));
        Assert.Equal((1, 21), (starters.TeamOneGoalKeeper.Value, starters.TeamTwoGoalKeeper.Value));
    }

    [Fact]
    public void A_substitution_changes_the_pitch_only_once_confirmed_and_only_from_its_action_on()
    {
        Substitute(10, 2, 3);
        // Trading support has not been turned off here, so an unconfirmed substitution still
        // leaves player 2 on.
        Assert.Contains(2, _tracker.GetLatestPlayersOnPitch(_log).TeamOnePlayers);

        Send(new GameActionConfirmedEvent { GameActionId = 10 });

        Assert.Equal([1, 3], _tracker.GetLatestPlayersOnPitch(_log).TeamOnePlayers.OrderBy(i => i));
        // Before action 10 the old line-up still holds, so confirming the action does not rewrite
        // earlier history.
        Assert.Contains(2, _tracker.GetPlayersOnPitchBeforeAction(10, _log).TeamOnePlayers);
    }

    [Fact]
    public void Without_trading_support_actions_count_at_once_and_a_goalkeeper_going_off_hands_the_role_on()
    {
        Send(new TradingSupportChangedEvent { IsTradingSupportEnabled = false });
        // Player 1 is the goalkeeper and 4 a goalkeeper on the bench. Taking 1 off for 4 is
        // expected to move the goalkeeper role to 4 and flag the change.
        Substitute(10, 1, 4);

        Assert.Equal(4, _tracker.GetLatestPlayersOnPitch(_log).TeamOneGoalKeeper);
        var change = Assert.Single(_tracker.EnumerateSubstitutionChanges(_log));
        Assert.Equal((1, 4, true), (change.PlayerOff, change.PlayerIn, change.GoalKeeperChange));
        // Both goalkeepers count as played, in the order they took the pitch.
        Assert.Equal([1, 4], _tracker.GetAllPlayedGoalKeepers(_log).TeamOneGoalKeepers);
    }

    [Fact]
    public void A_deleted_action_no_longer_changes_the_pitch()
    {
        Send(new TradingSupportChangedEvent { IsTradingSupportEnabled = false });
        Substitute(10, 2, 3);

        // Deleting action 10 is expected to undo its substitution, even though it counted at once
        // without trading support.
        Send(new GameActionDeletedEvent("F1", DateTime.UtcNow, DateTime.UtcNow, 10));

        Assert.Contains(2, _tracker.GetLatestPlayersOnPitch(_log).TeamOnePlayers);
    }

    [Theory]
    [InlineData(CardType.Red, false)]
    [InlineData(CardType.SecondYellow, false)]
    [InlineData(CardType.Yellow, true)]
    public void A_sending_off_removes_the_player_only_where_ejections_are_included(CardType card, bool stillOnPitch)
    {
        _log.Add(10);
        // The card and the player it goes to arrive as separate events on the same action, and
        // then the action is confirmed.
        Send(new CardAwardedEvent { GameActionId = 10, TeamId = TeamId.TeamOne, CardType = card });
        Send(new CardAllocatedToTeamMemberEvent { GameActionId = 10, TeamMemberId = 2 });
        Send(new GameActionConfirmedEvent { GameActionId = 10 });

        // Without ejections a card never removes a player. With them, a red or second yellow takes
        // player 2 off and a yellow does not.
        Assert.Contains(2, _tracker.GetLatestPlayersOnPitch(_log).TeamOnePlayers);
        Assert.Equal(stillOnPitch, _tracker.GetLatestPlayersOnPitchIncludingEjections(_log).TeamOnePlayers.Contains(2));
    }
}
