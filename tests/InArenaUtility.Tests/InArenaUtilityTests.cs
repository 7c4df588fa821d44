/*
 * Builds the program's Autofac container on a temporary program data folder and exercises its
 * services through it. Tests cover the per-sport aggregator factory, storing input and output
 * connections on disk, folder publishing fed by a local TCP feed server, error tracking for a
 * failing output, and the GELF logger sending over UDP. Each test gets its own folder and
 * container, and Dispose stops publishing before removing them.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Autofac;
using Newtonsoft.Json.Linq;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Configurations;
using QuadeTra.Logging;
using QuadeTra.Logging.Gelf;
using Xunit;

namespace InArenaUtility.Tests;

/// <summary>
/// The program's services as its own start (ServicesRegistrationModule) joins them, on a
/// temporary program data folder.
/// </summary>
public sealed class InArenaUtilityTests : IDisposable
{
    /// <summary>
    /// Upper bound for every wait on sockets and files.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
    private readonly string dataFolder = Directory.CreateTempSubdirectory("iau-").FullName;
    private readonly IContainer container;

    public InArenaUtilityTests()
    {
        var builder = new ContainerBuilder();
        builder.RegisterModule(new ServicesRegistrationModule(new Configuration { ProgramDataPath = dataFolder }));
        container = builder.Build();
    }

    public void Dispose()
    {
        // Publishing is stopped before the container is disposed and the folder deleted.
        container.Resolve<IPublishingService>().Stop();
        container.Dispose();
        Directory.Delete(dataFolder, true);
    }

    [Fact]
    public void ChoosingASport_GivesItsAggregatorOnTheSharedPublishingService()
    {
        var factory = container.Resolve<MultiSportAggregatorFactory>();

        var aggregator = factory.GetOrCreate(SportType.Basketball);

        Assert.IsType<BasketballAggregator>(aggregator);
        Assert.Equal(SportType.Basketball, aggregator.SportType);
        // The factory caches its aggregator per sport, so a second request returns the same
        // instance.
        Assert.Same(aggregator, factory.GetOrCreate(SportType.Basketball));
        // Every aggregator publishes through the container's shared publishing service.
        Assert.Same(container.Resolve<IPublishingService>(), aggregator.PublishingService);
        Assert.Equal(SportType.Volleyball, factory.GetOrCreate(SportType.Volleyball).SportType);
    }

    [Theory]
    [InlineData(SportType.Soccer)]
    [InlineData(SportType.IceHockey)]
    public void ChoosingASportWithoutAggregator_Throws(SportType sportType)
    {
        // Sports with no aggregator throw NotSupportedException.
        Assert.Throws<NotSupportedException>(() => container.Resolve<MultiSportAggregatorFactory>().GetOrCreate(sportType));
    }

    [Fact]
    public void SavingAnInputConnection_ReplacesTheSportsConnectionOnDisk()
    {
        var service = container.Resolve<InputConnectionService>();
        service.CreateInputConnection(SportType.Volleyball, "feed-vb", 7000);
        service.CreateInputConnection(SportType.Basketball, "feed-a", 7677);
        service.CreateInputConnection(SportType.Basketball, "feed-b", 7678);

        // A fresh repository reads what was actually written to the data folder.
        var stored = new InputConnectionRepository(dataFolder);

        // Saving a second basketball connection replaces the first, so only feed-b on port 7678
        // remains and it is selected; the volleyball connection is untouched.
        var basketball = Assert.Single(stored.GetConnections(SportType.Basketball));
        Assert.Equal(("feed-b", 7678, true), (basketball.IpAddress, basketball.Port, basketball.IsSelected));
        Assert.Equal("feed-vb", Assert.Single(stored.GetConnections(SportType.Volleyball)).IpAddress);
    }

    [Fact]
    public void SavingAnOutputConnection_StoresItAndTheServiceCountsItsState()
    {
        var service = container.Resolve<OutputConnectionService>();
        var id = Guid.NewGuid();
        service.CreateConnection(id, "Scoreboard", dataFolder, null, null, OutputType.Folder, SportType.Basketball,
            OutputFormat.Serial, FileNameMode.Custom, "board.sb");
        // The connection is disabled right after it is created.
        service.DisableConnection(id);

        var stored = Assert.Single(new OutputConnectionRepository(dataFolder).GetConnections(SportType.Basketball));
        Assert.Equal((id, "board.sb", OutputFormat.Serial, false), (stored.Id, stored.CustomFileName, stored.Format, stored.IsEnabled));

        var publishing = container.Resolve<IPublishingService>();
        publishing.SetSportType(SportType.Basketball);
        // After the sport is chosen, the disabled connection counts as disabled and adds no output
        // format.
        Assert.Equal(1, publishing.DisabledCount);
        Assert.Empty(publishing.GetUsedFormats());
    }

    [Fact]
    public async Task PublishingAFeedMessage_WritesTheGameFileIntoTheFolderOutput()
    {
        var outputFolder = Directory.CreateDirectory(Path.Combine(dataFolder, "out")).FullName;
        container.Resolve<OutputConnectionService>().CreateConnection(Guid.NewGuid(), "Folder", outputFolder, null, null,
            OutputType.Folder, SportType.Basketball, OutputFormat.Xml, FileNameMode.Default, null);
        // Port 0 lets the system choose a free port for the fake feed server.
        using var feed = new TcpListener(IPAddress.Loopback, 0);
        feed.Start();

        // What the status page's Start does: store the input connection, start feed and publishing.
        var aggregator = container.Resolve<MultiSportAggregatorFactory>().GetOrCreate(SportType.Basketball);
        // Connection state is per sport, so the sport is set before starting.
        aggregator.PublishingService.SetSportType(SportType.Basketball);
        container.Resolve<InputConnectionService>().CreateInputConnection(SportType.Basketball, "127.0.0.1", ((IPEndPoint)feed.LocalEndpoint).Port);
        aggregator.FeedClient.Start();
        aggregator.PublishingService.Start(SportType.Basketball);

        try
        {
            // The feed client connects to the listener after FeedClient.Start; the accept is
            // bounded by Timeout.
            using var socket = await feed.AcceptSocketAsync().WaitAsync(Timeout);
            using var stream = new NetworkStream(socket);
            // The client's request line is read before the feed answers.
            await new StreamReader(stream).ReadLineAsync().WaitAsync(Timeout); // the client's request
            var serializer = new BasketballMessageSerializer();
            var teams = new TeamsMessage { Teams = new[] { Team(1, "Hawks", 1), Team(2, "Owls", 0) } };
            // The serialized teams message is sent as one CRLF-terminated line.
            await stream.WriteAsync(Encoding.UTF8.GetBytes(serializer.Serialize(teams) + "\r\n"));

            // With the default file name mode, the basketball game file is bbgame.xml in the
            // output folder.
            var file = Path.Combine(outputFolder, "bbgame.xml");
            var deadline = DateTime.UtcNow + Timeout;
            // The file is written asynchronously, so the test polls until it exists or the
            // deadline passes.
            while (!File.Exists(file) && DateTime.UtcNow < deadline)
                await Task.Delay(50);

            var xml = await File.ReadAllTextAsync(file);
            Assert.Contains("name=\"Hawks\"", xml);
            Assert.Contains("name=\"Owls\"", xml);
            // The single folder output is counted as running.
            Assert.Equal(1, aggregator.PublishingService.RunningCount);
        }
        finally
        {
            // The feed client is stopped even if an assertion fails.
            aggregator.FeedClient.Stop();
        }
    }

    [Fact]
    public async Task PublishingToAMissingFolder_MarksTheConnectionFailing()
    {
        var id = Guid.NewGuid();
        // The folder named "missing" is never created, so publishing to it fails.
        container.Resolve<OutputConnectionService>().CreateConnection(id, "Gone", Path.Combine(dataFolder, "missing"), null, null,
            OutputType.Folder, SportType.Basketball, OutputFormat.Xml, FileNameMode.Default, null);
        var publishing = container.Resolve<IPublishingService>();
        publishing.SetSportType(SportType.Basketball);
        publishing.Start(SportType.Basketball);

        // A one-byte XML payload is enough to trigger a write.
        publishing.Publish(new FileNameDecorator("bbgame"), new Dictionary<OutputFormat, byte[]> { [OutputFormat.Xml] = new byte[] { 1 } });

        var deadline = DateTime.UtcNow + Timeout;
        // The error is recorded asynchronously, so the test polls for it until the deadline.
        while (string.IsNullOrEmpty(publishing.GetLastErrorForConnection(id)) && DateTime.UtcNow < deadline)
            await Task.Delay(50);
        // The recorded error names the missing folder, and the connection counts as failed.
        Assert.Contains("missing", publishing.GetLastErrorForConnection(id));
        Assert.Equal(1, publishing.FailedCount);
    }

    [Fact]
    public void GelfLogger_SendsEntriesAtOrAboveItsLevelWithTheAddedFields()
    {
        using var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // The receive is bounded at 10 seconds so a lost datagram fails the test instead of
        // hanging it.
        receiver.Client.ReceiveTimeout = 10000;
        var gelf = new GelfLoggerImplementation("127.0.0.1", ((IPEndPoint)receiver.Client.LocalEndPoint).Port, null, null,
            LogLevel.Info, fields => fields.Add("Application", "InArenaUtility"));
        gelf.Start();

        var logger = gelf.GetLogger(typeof(InArenaUtilityTests));
        // Debug is below Info, so this entry is never sent and the first datagram received is the
        // warning.
        logger.Debug("not sent");
        logger.Warn("Feed {0} failed", "basketball");
        var remote = new IPEndPoint(IPAddress.Any, 0);
        var message = JObject.Parse(Encoding.UTF8.GetString(receiver.Receive(ref remote)));
        gelf.Stop();

        Assert.Equal("Feed basketball failed", (string)message["short_message"]);
        // The message holds the formatted text; GELF uses syslog levels, where warning is 4, and
        // fields added by the logger get a leading underscore.
        Assert.Equal(4, (int)message["level"]);
        Assert.Equal("InArenaUtility", (string)message["_Application"]);
    }

    /// <summary>
    /// Builds a team with one starting player; the code is the first three letters of the name in
    /// upper case, for example "Hawks" gives "HAW", so names need at least three characters.
    /// </summary>
    private static TeamsMessageTeam Team(int number, string name, int home) => new()
    {
        TeamNumber = number,
        Detail = new TeamsMessageDetail { TeamName = name, TeamCode = name.Substring(0, 3).ToUpperInvariant(), IsHomeCompetitor = home },
        Players = new List<TeamsMessagePlayer> { new() { Pno = 1, FirstName = "Al", FamilyName = name + "son", ShirtNumber = "7", IsStarter = 1 } }
    };
}
