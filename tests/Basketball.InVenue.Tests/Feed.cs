using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Logging.Abstractions;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Xunit;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.InVenue.Tests;

/// <summary>
/// A recorded game played into the in-venue feed as the desktop program wires it (its
/// InVenueFeedRegistrationModule and the game aggregators behind it), with one feed client
/// connected over loopback that reads what the feed writes on the wire.
/// </summary>
internal sealed class Feed : IDisposable
{
    public const string FixtureId = "fixture-1";
    /// <summary>
    /// One limit covers both the listener start and each wait for a line on the wire.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

    private readonly InVenueFeedListener _listener;
    private readonly InVenueFeedReadModelAggregator _aggregator;
    /// <summary>
    /// The background reader adds lines and Next takes them on the test thread; BlockingCollection
    /// makes that hand-off thread-safe.
    /// </summary>
    private readonly BlockingCollection<string> _lines = new();
    private TcpClient _client;
    private int _sequenceNo;

    public InMemoryEventStreamSubscriber Stream { get; } = new();

    /// <summary>The serializer the program registers when the access-level feed is off.</summary>
    public IMessageSerializer Serializer { get; } = new JsonMessageSerializer(typeof(DefaultInVenueFeedClientFactory).Assembly);

    public Feed()
    {
        var rules = new FibaRules();
        var resolver = new EventV1BackwardsResolver();
        var actionLog = new ActionLogAggregator(Stream, resolver, rules);
        var state = new GameStateAggregator(Stream);
        var setup = new GameSetupAggregator(Stream, resolver);
        var game = new GameAggregator(actionLog, state, setup);
        var boxScore = new BoxScoreService(new PlayersOnCourtReadModelAggregator(Stream), PlusMinusCalculationType.Fiba, game, new StatisticsService(game));

        var feedState = new FeedState();
        _listener = new InVenueFeedListener(feedState, new DefaultInVenueFeedClientFactory(Serializer), 100);
        _aggregator = new InVenueFeedReadModelAggregator(Stream, _listener, new NoSettings(), new InVenueFeedClientManager(_listener, feedState),
            boxScore, new ScoreService(game, new TieNotAsALeadChangeCalculator()), new CountryRegistry(), rules,
            new FoulTracker(new FoulNotationCalculator(rules, setup), new DisqualificationProcessor(), rules),
            new NoLocalSetup(), NullLogger<InVenueFeedAggregatedValue>.Instance, resolver, state,
            new HeadCoachChallengeCountingService(actionLog, state, rules, setup));
        // Bootstrap comes first, and the license options and rules are published before any game
        // event a test sends.
        Stream.Bootstrap(FixtureId);
        Publish(new LicenseOptionsSetEventDto(FixtureId, LicenseOptionsDto.Default()));
        Publish(new GameRulesUpdatedEventDto { GameRules = Rules });
    }

    /// <summary>
    /// Connects a client that asks for the given message types, as a venue display does, and
    /// returns once the feed has answered with its current status.
    /// </summary>
    public void Connect(string types)
    {
        var started = new ManualResetEventSlim();
        // The handler is attached before the start, so a fast start is not missed.
        _listener.Started += (_, _) => started.Set();
        // Binding to port 0 finds a free port, which is released for the feed listener to bind.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _listener.StartListenerAsync(port);
        // Fails the test if the listener has not started within 10 s.
        Assert.True(started.Wait(Timeout));

        _client = new TcpClient();
        _client.Connect(IPAddress.Loopback, port);
        var stream = _client.GetStream();
        // AutoFlush and CRLF send the parameters message at once as one complete line.
        var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
        writer.WriteLine(Serializer.Serialize(new ParametersMessage { Types = types }));
        var reader = new StreamReader(stream);
        // Keeps reading until the stream ends. Disposing the client ends it with an IOException,
        // which is caught.
        Task.Run(() =>
        {
            try
            {
                while (reader.ReadLine() is { } line)
                    _lines.Add(line);
            }
            catch (IOException)
            {
            }
        });
        // Returns only after the first status message; lines of other types before it are dropped.
        Next<StatusMessage>(_ => true);
    }

    /// <summary>
    /// Only the fixture and sequence number are set; event time and metadata are left as given.
    /// </summary>
    public void Publish(EventDto @event)
    {
        @event.FixtureId = FixtureId;
        @event.SequenceNo = ++_sequenceNo;
        Stream.PublishEvent(@event);
    }

    /// <summary>Reads the wire until a message of the type that matches arrives; returns it and its JSON.</summary>
    public (T Message, string Json) Next<T>(Func<T, bool> match) where T : MessageBase
    {
        // Each wait lasts up to 10 s. Lines that do not match are discarded, so a later Next never
        // sees them.
        while (_lines.TryTake(out var line, Timeout))
        {
            if (Serializer.Deserialize(line) is T message && match(message))
                return (message, line);
        }

        // Thrown once no line has arrived for 10 s.
        throw new TimeoutException($"No matching {typeof(T).Name} on the feed.");
    }

    /// <summary>FIBA rules: four 10-minute periods, team foul bonus after four, 2 + 3 timeouts by half.</summary>
    public static readonly GameRulesInfoDto Rules = new()
    {
        NumberOfPeriods = 4, PeriodLength = TimeSpan.FromMinutes(10), OverTimePeriodLength = TimeSpan.FromMinutes(5),
        BreakPeriodLength = TimeSpan.FromMinutes(2), BreakHalfLength = TimeSpan.FromMinutes(15), ShotClockLength = TimeSpan.FromSeconds(24),
        NumberOfAllowedPersonalFouls = 5, NumberOfTeamFoulsBeforeBonus = 4, NumberOfAllowedTechnicalFouls = 2, EfficiencyFormula = "",
        TimeoutCountingStyle = TimeoutCountingStyleDto.Half, MaxTimeoutsCountHalf1 = 2, MaxTimeoutsCountHalf2 = 3, MaxTimeoutsCountOvertime = 1,
        MaxTimeoutsCountPeriod1 = 0, MaxTimeoutsCountPeriod2 = 0, MaxTimeoutsCountPeriod3 = 0, MaxTimeoutsCountPeriod4 = 0,
        AvailableTimeoutTypes = [ActionSubtypeDto.Full], PossessionHandling = PossessionHandlingDto.Fiba, NumberOfTeamFoulsBeforeOneAndOne = 0,
        IsCourtLocationForTurnoverSupported = true, IsCourtLocationForFoulSupported = true, IsCourtLocationForShotSupported = true,
        IsTurnoverEnabled = true, IsBallPossessionEnabled = true, IsShootingDirectionEnabled = true, IsTeamBenchLocationEnabled = true,
        IsDeadBallRegistrationEnabled = false, JumpBallStartsOvertimePeriods = false, RegisterReboundForShotClockViolation = false,
        IsDeadBallAfterJumpBallTeamRebound = false, IsDeadBallReboundAfterShotClockViolation = false
    };

    /// <summary>
    /// Every period, overtime included, is given a 10-minute length. ActualTimeUtc is the wall
    /// clock, so it differs between runs.
    /// </summary>
    public static GameActionTimeInfoDto At(int period, int minutesLeft) => new()
    {
        Period = new PeriodInfoDto(period, TimeSpan.FromMinutes(10), false),
        GameTime = TimeSpan.FromMinutes(minutesLeft),
        ActualTimeUtc = DateTime.UtcNow
    };

    public void Dispose()
    {
        // The client is null when Connect never ran.
        _client?.Dispose();
        _listener.StopListener();
        _aggregator.Dispose();
    }

    private sealed class FibaRules : IGameRulesetProvider
    {
        public IGameRuleset GetGameRuleset(string fixtureId) => new Fiba.LiveStatsRuleset();
        public IGameRuleset GetDefaultGameRuleset() => new Fiba.LiveStatsRuleset();
    }

    private sealed class FeedState : IInVenueFeedStateService
    {
        public event EventHandler<InVenueFeedStateEventArgs> InVenueFeedStopped { add { } remove { } }
    }

    private sealed class NoSettings : IInVenueFeedSettingsRepository
    {
        /// <summary>
        /// Null means no stored settings for any fixture.
        /// </summary>
        public InVenueFeedSettings Get(string fixtureId) => null;
        public void Store(InVenueFeedSettings inVenueFeedSettings) { }
        public void Delete(string fixtureId) { }
    }

    private sealed class NoLocalSetup : ISetupDataProvider
    {
        public GameSetup Get(string fixtureId) => null;
        public GameSetup Get(LocalGame localGame) => null;
    }
}
