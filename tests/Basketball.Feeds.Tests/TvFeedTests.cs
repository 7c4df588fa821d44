/*
 * Runs the TV feed end to end over loopback TCP, and checks two of its pieces on their own.
 * TvFeedTests builds the box score, score and TV feed read-model aggregators over one game stream.
 * It accepts a real socket from a local TcpListener, wraps it in an AsyncTvFeedClient, and hands
 * it to the client manager through the local Listener's ClientConnected event. The test side reads
 * newline-separated JSON status messages from its TcpClient. TvFeedValueTests checks how a start
 * delay maps to a qualifier, and TvFeedClientTests checks that a message split across two TCP
 * writes arrives whole.
 */
using System.Net;
using System.Net.Sockets;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.TvFeed;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.TvFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.TvFeed.Clients;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.TvFeed.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.TvFeed;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Xunit;
using MessageBase = QuadeTra.LiveStats.TvFeed.MessageBase;

namespace Basketball.Feeds.Tests;

public sealed class TvFeedTests : IDisposable
{
    /// <summary>Plays the feed's TCP listener: hands each accepted graphics connection to the client manager.</summary>
    private sealed class Listener : ITvFeedListener
    {
        public bool IsListening => true;
        public int PortNumber => 0;
        public bool StartAttempted => true;
        public event EventHandler? Started { add { } remove { } }
        public event EventHandler<TvFeedListenerStoppedEventArgs>? Stopped { add { } remove { } }
        public event EventHandler<TvFeedClientEventArgs>? ClientConnected;
        public void StartListenerAsync(int portNumber) { }
        public void StopListener() { }
        /// <summary>
        /// Invokes ClientConnected synchronously, so every subscribed handler has run before Accept
        /// returns.
        /// </summary>
        public void Accept(QuadeTra.LiveStats.Basketball.TvFeed.Clients.ITvFeedClient client) => ClientConnected?.Invoke(this, new TvFeedClientEventArgs(client));
    }

    /// <summary>Writes each feed message as one JSON object, enum names as text.</summary>
    private sealed class Json : IMessageSerializer
    {
        public string Serialize(MessageBase message) => JsonConvert.SerializeObject(message, new StringEnumConverter());
        /// <summary>
        /// Only Serialize is used by these tests; the graphics side reads raw lines through the
        /// test's own StreamReader.
        /// </summary>
        public MessageBase Deserialize(string messageText) => throw new NotSupportedException();
    }

    /// <summary>No stored game setup and no stored feed settings for the fixture.</summary>
    private sealed class NothingStored : ITvFeedSettingsRepository, ILocalGamesRepository
    {
        /// <summary>
        /// Every fixture id gets null settings and a null game, and store or remove calls are
        /// discarded.
        /// </summary>
        public FixtureTvFeedSettings GetTvFeedSettings(string fixtureId) => null!;
        public void StoreTvFeedSettings(string fixtureId, bool isOn, int portNumber) { }
        public void RemoveTvFeedSettings(string fixtureId) { }
        public LocalGame[] GetAllGames() => [];
        public LocalGame[] GetArchivedGames() => [];
        public LocalGame[] GetNonArchivedGames() => [];
        public LocalGame GetGame(string fixtureId) => null!;
        public void StoreGame(LocalGame game) { }
        public void RemoveGame(string fixtureId) { }
        public void ArchiveGame(string fixtureId) { }
        public void RestoreGameFromArchive(string fixtureId) { }
    }

    private readonly Game _game = new();
    private readonly TvFeedReadModelAggregator _tvFeed;
    /// <summary>
    /// Port 0 lets the operating system pick a free port; the real port is read back from
    /// LocalEndpoint when connecting.
    /// </summary>
    private readonly TcpListener _server = new(IPAddress.Loopback, 0);
    /// <summary>
    /// The graphics application's end of the connection, which the test reads from.
    /// </summary>
    private readonly TcpClient _graphics = new();
    private readonly StreamReader _received;

    public TvFeedTests()
    {
        var gameAggregator = _game.CreateGameAggregator(out _);
        var boxScore = new BoxScoreService(new PlayersOnCourtReadModelAggregator(_game.Stream), PlusMinusCalculationType.Fiba,
            gameAggregator, new StatisticsService(gameAggregator));
        var listener = new Listener();
        var manager = new TvFeedClientManager(listener);
        var stored = new NothingStored();
        _tvFeed = new TvFeedReadModelAggregator(_game.Stream, listener, stored, manager, boxScore, stored,
            new ScoreReadModelAggregator(_game.Stream, new TieNotAsALeadChangeCalculator()), new CountryRegistry());
        _game.Bootstrap();
        _game.SetUpAndTipOff();

        _server.Start();
        // Connect completes against the listen backlog, so the AcceptSocket call that follows
        // returns this connection without needing a second thread.
        _graphics.Connect(IPAddress.Loopback, ((IPEndPoint)_server.LocalEndpoint).Port);
        // The builder returns a function that wraps an accepted socket; the first factory supplies
        // the local Json writer.
        var client = AsyncTvFeedClient.ThreadedTvFeedClientBuilder(() => new Json(), () => [])(_server.AcceptSocket());
        listener.Accept(client);
        // Subscribing only to st limits what the graphics side receives to the status messages
        // that ReadScoreUntil parses.
        client.SubscribedMessageTypes = new ReadOnlySet<MessageType>([MessageType.st]);
        // With a five-second read timeout, ReadLine throws instead of blocking forever if the
        // expected score never arrives.
        _graphics.ReceiveTimeout = 5000;
        _received = new StreamReader(_graphics.GetStream());
    }

    public void Dispose()
    {
        // The aggregator is disposed before the connection it writes to is closed.
        _tvFeed.Dispose();
        _graphics.Dispose();
        _server.Stop();
    }

    /// <summary>Reads status messages off the graphics connection until one shows the given score.</summary>
    private (int, int) ReadScoreUntil((int, int) expected)
    {
        (int, int) score = default;
        // Reads lines until the parsed score equals expected. A null from ReadLine at end of
        // stream ends the loop and returns the last score seen, or (0, 0) if none was read.
        while (score != expected && _received.ReadLine() is { } line)
        {
            var scores = JObject.Parse(line)["scores"]!;
            // scores[0] is read as Team 1 and scores[1] as Team 2, matching the tuple order the
            // assertions use.
            score = ((int)scores[0]!["score"]!, (int)scores[1]!["score"]!);
        }
        return score;
    }

    [Fact]
    public void A_connected_graphics_client_receives_the_status_with_the_score_of_the_recorded_field_goals()
    {
        _game.FieldGoal(1, TeamIdDto.Team1, ScoringPointsDto.Three);
        _game.FieldGoal(2, TeamIdDto.Team2, ScoringPointsDto.Two);
        // A missed attempt adds no points, so the expected score stays 3 to 2.
        _game.FieldGoal(3, TeamIdDto.Team2, ScoringPointsDto.Two, made: false);

        Assert.Equal((3, 2), ReadScoreUntil((3, 2)));

        // Removing action 1, the made three, takes Team 1 from 3 back to 0 while Team 2 keeps its
        // 2.
        _game.Publish(new GameActionRemovedEventDto { GameActionId = 1 });

        Assert.Equal((0, 2), ReadScoreUntil((0, 2)));
    }
}

public class TvFeedValueTests
{
    [Fact]
    public void A_start_delay_carries_the_qualifier_of_its_reason_and_a_reason_the_feed_has_no_qualifier_for_is_refused()
    {
        var value = new TvFeedAggregatedValue();

        // A 15-minute delay because a team is late should append an action message whose value is
        // the minutes as text, "15", and whose only qualifier is TeamLate.
        value.ApplyMatchDelay(Game.Start, TimeSpan.FromMinutes(15), MatchStartDelayReasonDto.TeamLate);

        var delay = value.GetActionMessages(0).Last();
        Assert.Equal("15", delay.Value);
        Assert.Equal([ActionQualifier.TeamLate], delay.Qualifiers);
        // The Equipment reason has no matching qualifier, so ApplyMatchDelay throws
        // NotSupportedException.
        Assert.Throws<NotSupportedException>(() => value.ApplyMatchDelay(Game.Start, TimeSpan.FromMinutes(5), MatchStartDelayReasonDto.Equipment));
    }
}

public class TvFeedClientTests
{
    [Fact]
    public async Task A_parameters_message_that_arrives_in_two_reads_is_received_whole()
    {
        using var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // NoDelay sends each Write as its own segment, so Nagle's algorithm cannot merge the two
        // halves into one.
        using var graphics = new TcpClient { NoDelay = true };
        graphics.Connect(IPAddress.Loopback, ((IPEndPoint)server.LocalEndpoint).Port);
        using var client = AsyncTvFeedClient.ThreadedTvFeedClientBuilder(() => new JsonMessageSerializer(), () => [])(server.AcceptSocket());
        var received = new TaskCompletionSource<ParametersMessage>();
        client.RegisterMessageHandler<ParametersMessage>((_, message) => received.TrySetResult(message));

        // The first half stops inside the types string, so parsing this receive alone would give
        // broken JSON.
        graphics.GetStream().Write("{\"type\":\"parameters\",\"types\":\"st,"u8);
        // The pause lets the first half arrive and be read on its own before the rest is sent.
        await Task.Delay(300);
        // The remainder closes the object and ends with CR LF as the line terminator.
        graphics.GetStream().Write("box\"}\r\n"u8);

        Assert.Equal("st,box", (await received.Task.WaitAsync(TimeSpan.FromSeconds(5))).Types);
    }
}
