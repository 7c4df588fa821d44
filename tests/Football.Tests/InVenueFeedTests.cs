/*
 * Tests the in-venue feed in two ways. FirstLine runs the whole path. It records events in an
 * in-memory stream subscriber and builds the aggregators on it. It then bootstraps, opens the
 * listener on a free loopback port and connects a TcpClient that sends a parameters line. It
 * returns the first non-ping line sent back. The remaining tests call InVenueFeedValue directly
 * through Game(). They read its output with GetSequentialMessages, using LastMessageSequenceId as
 * a cursor that separates the messages of one step from those of the next.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.InVenueFeed;
using QuadeTra.LiveStats.Football.InVenueFeed.Clients;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action;
using QuadeTra.LiveStats.Football.InVenueFeed.Serialization;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using Xunit;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace Football.Tests;

/// <summary>
/// The in-venue feed job (070 on 168): a screen connects to this machine, asks for the domain
/// events, and is sent the recorded actions of the open game.
/// </summary>
public class InVenueFeedTests
{
    /// <summary>
    /// Every event and feed value gets this fixture id, and Bootstrap is called with it.
    /// </summary>
    private const string Fixture = "F1";

    /// <summary>
    /// One object serves as both the settings repository and the state service. It always reports
    /// the feed as on at the given port, ignores Store and Delete, and discards stop handlers, so
    /// InVenueFeedStopped is never raised.
    /// </summary>
    private sealed class Settings(int port) : IInVenueFeedSettingsRepository, IInVenueFeedStateService
    {
        public InVenueFeedSettings? Get(string fixtureId) => new() { FixtureId = fixtureId, IsOn = true, PortNumber = port };
        public void Store(InVenueFeedSettings inVenueFeedSettings) { }
        public void Delete(string fixtureId) { }
        public event EventHandler<InVenueFeedStateEventArgs>? InVenueFeedStopped { add { } remove { } }
    }

    [Fact]
    public async Task A_client_asking_for_events_is_sent_the_recorded_actions()
    {
        // Both events are recorded before bootstrap. The allocation carries GameActionId 1, the id
        // of the goal that Goal() builds.
        var line = await FirstLine("events",
        [
            Goal(),
            new GoalAllocatedToPlayerEvent { GameActionId = 1, ScorerTeamId = TeamId.TeamTwo, ScorerPlayerId = 9 }
        ], null);

        Assert.Contains("\"type\":\"events\"", line);
        Assert.Contains(nameof(GoalAddedEvent), line);
        Assert.Contains(nameof(GoalAllocatedToPlayerEvent), line);
    }

    [Fact]
    public async Task A_client_asking_for_actions_is_sent_a_goal_recorded_while_it_is_connected()
    {
        // Nothing is recorded in advance. The goal is published only after the screen has sent its
        // parameters, so the line shows live forwarding rather than replay.
        var line = await FirstLine("action", [], Goal());

        Assert.Contains("\"type\":\"action\"", line);
        Assert.Contains("\"actionType\":\"goal\"", line);
    }

    [Fact]
    public void An_own_goal_edited_in_is_kicked_off_by_the_team_that_conceded_it()
    {
        var subscriber = new InMemoryEventStreamSubscriber([]);
        var game = new InVenueFeedValue(new PlayersOnPitchAggregator(subscriber),
            new ScoreCalculator(new PlayByPlayCalculator(new ActionLogAggregator(subscriber)), new PhaseAggregator(subscriber))) { FixtureId = Fixture };
        // Bootstrap comes after the aggregators are built on this subscriber, the same order
        // Game() and FirstLine use.
        subscriber.Bootstrap(Fixture);
        var time = Goal().GameTime;

        game.AddGoal(1, time, DateTime.UtcNow, TeamId.TeamOne);
        // After the edit, the last kick-off action message must carry team number 1, the team the
        // test name calls the conceding one.
        game.EditGoal(1, DateTime.UtcNow, time.Time, TeamId.TeamOne, TeamId.TeamOne, 4, null!, null, null, null, null, null);

        // Reading from sequence id 0 returns every action message produced since the feed value
        // was built.
        var actions = game.GetSequentialMessages(0, [MessageType.Action]).OfType<ActionMessage>();
        Assert.Equal(1, actions.Last(m => m.ActionType == ActionType.KickOff).TeamNumber);
    }

    [Fact]
    public void An_own_goal_inserted_is_kicked_off_by_the_team_that_conceded_it()
    {
        var game = Game();
        game.InsertGoal(1, DateTime.UtcNow, Goal().GameTime, TeamId.TeamOne, TeamId.TeamOne, 4, null!, null, null, null, null, null);

        var actions = game.GetSequentialMessages(0, [MessageType.Action]).OfType<ActionMessage>();
        Assert.Equal(1, actions.Last(m => m.ActionType == ActionType.KickOff).TeamNumber);
    }

    [Fact]
    public void A_goal_turned_round_by_a_new_attack_direction_is_deleted_as_last_sent()
    {
        var game = Game();
        var time = Goal().GameTime;
        game.AddGoal(1, time, DateTime.UtcNow, TeamId.TeamOne);
        game.AddFirstAssist(1, TeamId.TeamTwo, 7, DateTime.UtcNow);
        game.AddSecondAssist(1, TeamId.TeamTwo, 8, DateTime.UtcNow);
        game.AddKickOffAfterGoal(1, DateTime.UtcNow, time);
        // The sequence id is taken here, so the next read returns only messages produced by the
        // attack-direction change.
        var sent = game.LastMessageSequenceId;

        // Turning the attack direction re-sends the goal's action messages under new message ids,
        // which are collected as turned.
        game.UpdateAttackDirection(AttackDirection.ToRight, AttackDirection.ToLeft, time.Phase, DateTime.UtcNow);
        var turned = game.GetSequentialMessages(sent, [MessageType.Action]).Select(m => ((ActionMessage)m).MessageId);
        sent = game.LastMessageSequenceId;
        game.DeleteAction(1, DateTime.UtcNow);

        // Each deletion must point through OriginalMessageId at the ids last sent by the direction
        // change. A missing original maps to 0 and so fails the comparison.
        var deleted = game.GetSequentialMessages(sent, [MessageType.Action]).Select(m => ((ActionMessage)m).OriginalMessageId ?? 0);
        // Both sides are sorted because only the set of ids is checked, not the order of the
        // messages.
        Assert.Equal(turned.Order(), deleted.Order());
    }

    [Fact]
    public void A_shot_whose_save_was_taken_back_can_be_deleted()
    {
        var game = Game();
        game.AddShot(DateTime.UtcNow, 1, Goal().GameTime, TeamId.TeamOne, null!);
        game.AddShotSave(DateTime.UtcNow, 1, true);
        // The save is added and then taken back, so the shot carries no save when it is deleted.
        game.AddShotSave(DateTime.UtcNow, 1, false);
        var sent = game.LastMessageSequenceId;

        game.DeleteAction(1, DateTime.UtcNow);

        // Exactly one action message follows the delete, and it is the shot's.
        var deleted = Assert.Single(game.GetSequentialMessages(sent, [MessageType.Action]).OfType<ActionMessage>());
        Assert.Equal(ActionType.Shot, deleted.ActionType);
    }

    private static InVenueFeedValue Game()
    {
        var subscriber = new InMemoryEventStreamSubscriber([]);
        var game = new InVenueFeedValue(new PlayersOnPitchAggregator(subscriber),
            new ScoreCalculator(new PlayByPlayCalculator(new ActionLogAggregator(subscriber)), new PhaseAggregator(subscriber))) { FixtureId = Fixture };
        subscriber.Bootstrap(Fixture);
        return game;
    }

    /// <summary>
    /// A new instance is built on each call because FirstLine overwrites FixtureId and SequenceNo
    /// on the events it is given.
    /// </summary>
    private static GoalAddedEvent Goal() =>
        new() { GameActionId = 1, GameTime = new GameTime(new Phase(1, PhaseType.Regular), TimeSpan.FromMinutes(12)), GoalForTeam = TeamId.TeamOne };

    /// <summary>
    /// Opens the feed on the recorded events, connects a screen asking for one message type,
    /// records the later event and returns the first line past the pings the screen is sent.
    /// </summary>
    private static async Task<string?> FirstLine(string messageType, Event[] recorded, Event? later)
    {
        var sequenceNo = 0;
        // The recorded events, then the later one, are numbered 1, 2, … in that order; OfType
        // drops a null later event.
        foreach (var e in recorded.Append(later).OfType<Event>())
        {
            e.FixtureId = Fixture;
            e.SequenceNo = ++sequenceNo;
        }

        // The probe binds port 0 to learn a port that is free now, then releases it so the feed
        // can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        var settings = new Settings(port);
        var subscriber = new InMemoryEventStreamSubscriber(recorded);
        var log = new ActionLogAggregator(subscriber);
        var phases = new PhaseAggregator(subscriber);
        var listener = new InVenueFeedListener(new InVenueFeedClientFactory(new FootballMessageSerializer()), 10);
        using var clients = new InVenueFeedClientManager(listener, settings);
        // The aggregator instance is not kept; the test reaches it only through the subscriber,
        // listener and client manager passed in.
        _ = new InVenueFeedAggregator(subscriber, listener, clients, settings, new PlayersOnPitchAggregator(subscriber),
            new ScoreCalculator(new PlayByPlayCalculator(log), phases));
        subscriber.Bootstrap(Fixture);

        try
        {
            using var screen = new TcpClient();
            // The loop waits up to 50 × 100 ms = 5 s for the listener to start, then connects
            // either way.
            for (var i = 0; !listener.IsListening && i < 50; i++)
            {
                await Task.Delay(100);
            }
            await screen.ConnectAsync(IPAddress.Loopback, port);
            var stream = screen.GetStream();
            // The newline-terminated JSON asks for a single message type, starting from message id
            // 1.
            await stream.WriteAsync(Encoding.UTF8.GetBytes($"{{\"type\":\"parameters\",\"types\":[\"{messageType}\"],\"fromMessageId\":1}}\n"));
            if (later != null)
            {
                subscriber.PublishEvent(later);
            }

            using var reader = new StreamReader(stream);
            string? line;
            do
            {
                // Each read is capped at 10 s, so a silent feed fails with a TimeoutException
                // instead of hanging the test run.
                line = await reader.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(10));
            } while (line != null && line.Contains("\"type\":\"ping\""));
            return line;
        }
        finally
        {
            // Stopping in finally frees the port even when connecting or reading throws.
            listener.StopListener();
        }
    }
}
