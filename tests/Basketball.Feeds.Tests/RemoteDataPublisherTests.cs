/*
 * Builds the Ably publishing pipeline through the program's own Autofac modules and checks what
 * reaches a test channel. Local classes take the place of the token service and the publish-state
 * service. Publisher builds the container, resolves the publish service manager and wires the
 * shared Game's stream and aggregator into a RemoteMessageAggregator. A test bootstraps and tips
 * off the game, fires Publishing.Start for a fixture, records an action, then polls the channel's
 * stored messages until the wanted event type appears. Each test instance has its own Game,
 * channel name and Publishing object.
 */
using Autofac;
using IO.Ably;
using IO.Ably.Rest;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using QuadeTra.LiveStats.RemoteData.Ably.Registration;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Registration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Basketball.Feeds.Tests;

public class RemoteDataPublisherTests
{
    /// <summary>The live-access token service: every token grants the one test channel.</summary>
    private sealed class Token(string channel) : ITokenProvider
    {
        /// <summary>
        /// Ignores the request; each call returns a new token that expires one hour from now, well
        /// past a test run of a few seconds.
        /// </summary>
        public Task<TokenResponse> GetToken(TokenRequest request) =>
            Task.FromResult(new TokenResponse { AccessToken = "token", ChannelName = channel, ExpiresAtUtc = DateTimeOffset.UtcNow.AddHours(1) });
    }

    /// <summary>The connection services: tell the publisher when publishing of a fixture starts; no status is stored yet.</summary>
    private sealed class Publishing : IPublishStateService, IRemotePublisherPublishStatusRepository
    {
        /// <summary>
        /// This is the only event raised here; Start invokes it synchronously on the caller's
        /// thread.
        /// </summary>
        public event EventHandler<PublishStartedEventArgs>? PublishStarted;
        /// <summary>
        /// Empty accessors drop every subscription, so no handler ever hears that publishing
        /// stopped.
        /// </summary>
        public event EventHandler<PublishStateEventArgs>? PublishStopped { add { } remove { } }
        /// <summary>
        /// Raises PublishStarted with the fixture id and null for the two trailing arguments.
        /// </summary>
        public void Start(string fixtureId) => PublishStarted?.Invoke(this, new PublishStartedEventArgs(fixtureId, null, null));
        /// <summary>
        /// The repository members hold nothing: GetAll is empty, Get returns null, and Store and
        /// Delete discard their input.
        /// </summary>
        public RemotePublisherPublishStatus[] GetAll() => [];
        public RemotePublisherPublishStatus Get(string fixtureId) => null!;
        public void Store(RemotePublisherPublishStatus value) { }
        public void Delete(string fixtureId) { }
    }

    private readonly Game _game = new();
    /// <summary>
    /// A new GUID per test instance keeps each test's channel, and its message history, apart from
    /// every other run.
    /// </summary>
    private readonly string _channel = "basketball-" + Guid.NewGuid();
    private readonly Publishing _publishing = new();

    /// <summary>The Ably publisher as the program registers it, behind the remote message aggregator.</summary>
    private RemoteMessageAggregator Publisher(bool covered, out IRemoteDataPublishServiceManager manager)
    {
        var builder = new ContainerBuilder();
        builder.RegisterModule(new AblyRegistrationModule());
        builder.RegisterModule(new AblyPublisherRegistrationModule(new AblyConfig("source-1", "events", "1", "v1", true,
            TimeSpan.FromSeconds(5), TimeSpan.FromHours(1), TimeSpan.FromMinutes(1))));
        // These registrations come after the modules; if a module registers the same service,
        // Autofac's last-registration default picks these instances.
        builder.RegisterInstance(new Token(_channel)).As<ITokenProvider>();
        builder.RegisterInstance(_publishing).As<IPublishStateService>();
        builder.RegisterInstance(TimeProvider.System).As<TimeProvider>();
        builder.RegisterInstance(NullLoggerFactory.Instance).As<ILoggerFactory>();
        // Open generic registration, so any ILogger<T> a resolved component asks for is built over
        // the null logger factory.
        builder.RegisterGeneric(typeof(Logger<>)).As(typeof(ILogger<>));
        var container = builder.Build();

        // The manager is also handed back to the caller, so a test can ask whether a publish
        // service exists for a fixture.
        manager = container.Resolve<IRemoteDataPublishServiceManager>();
        var rules = new FibaRuleset();
        var translator = new MessageTranslator(new FoulTracker(null!, new DisqualificationProcessor(), rules), TimeProvider.System);
        // The covered flag goes to Coverage, which gives that one value for every enabled and
        // covered query.
        return new RemoteMessageAggregator(NullLogger<RemoteMessageAggregator>.Instance, new Coverage(covered),
            manager, _game.CreateGameAggregator(out _), translator, _publishing, _game.Stream,
            // The setup data provider is only read when a publishing id is set, which these games never do.
            new PublishingFixtureIdHelper(null!), Options.Create(new RemoteMessageAggregatorOptions { Source = "GeniusLiveStats" }));
    }

    /// <summary>Waits for the publisher's background task to deliver an event of the given type.</summary>
    private JObject[] PublishedUntil(string eventType)
    {
        // Polls up to 100 times at 50 ms, about five seconds in all, and stops as soon as any
        // message has the wanted eventType. On timeout it still returns what was published, so the
        // assertions fail against the real content.
        for (var i = 0; i < 100 && !Published().Any(e => (string)e["eventType"]! == eventType); i++)
        {
            Thread.Sleep(50);
        }
        return Published();
    }

    /// <summary>
    /// Each message's Data is a JSON string; one JObject is parsed per message, in the order
    /// ChannelHistory yields them.
    /// </summary>
    private JObject[] Published() => ChannelHistory.Of(_channel).Select(m => JObject.Parse((string)m.Data)).ToArray();

    [Fact]
    public void A_recorded_field_goal_reaches_the_cloud_channel_as_a_numbered_event_of_the_platform_fixture()
    {
        // The aggregator is built before Bootstrap, so it exists before any game event is written
        // to the stream.
        using var publisher = Publisher(covered: true, out _);
        _game.Bootstrap();
        _game.SetUpAndTipOff();
        // Publishing for fixture 9001 starts after tip-off, and the shot recorded next must carry
        // that fixture id.
        _publishing.Start("9001");

        _game.FieldGoal(1, TeamIdDto.Team1, ScoringPointsDto.Three);

        var sent = PublishedUntil("Shot");
        var shot = sent.Single(e => (string)e["eventType"]! == "Shot");
        Assert.Equal("9001", (string)shot["fixtureId"]!);
        Assert.Equal(3, (int)shot["attributes"]!["points"]!);
        // Sequence numbers must run 1, 2, …, N over all published messages with no gap or repeat;
        // for example, three messages must carry 1, 2 and 3.
        Assert.Equal(Enumerable.Range(1, sent.Length), sent.Select(e => (int)e["audit"]!["sequenceNumber"]!));
    }

    [Fact]
    public void Events_of_a_fixture_the_publisher_does_not_cover_are_not_written_for_publishing()
    {
        // Start is never called here. With coverage off, the manager must hold no publish service
        // for 9001 after the shot.
        using var publisher = Publisher(covered: false, out var manager);
        _game.Bootstrap();
        _game.SetUpAndTipOff();

        _game.FieldGoal(1, TeamIdDto.Team1, ScoringPointsDto.Three);

        Assert.False(manager.TryGetRemoteDataPublishService("9001", out _));
    }
}
