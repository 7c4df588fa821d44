/*
 * Builds the desktop's dependency container against a fresh temporary profile, then checks what
 * that container yields. The constructor writes the Test environment's config file, edits it, and
 * only then builds the container, because the bootstrapper loads the environment from that file.
 * The first test starts the game host and resolves the hubs, the default rules and the feed
 * services. The second test runs a real loopback TCP round trip: a client connects, the client
 * manager raises its events, and a subscription is parsed. Dispose tears down the container first
 * and then deletes the profile folder.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Autofac;
using Newtonsoft.Json.Linq;
using QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.TvFeed.Clients;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.TvFeed.Listeners;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.TvFeed;
using Xunit;
using Startup = QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.Startup;

namespace WinDesktop.Tests;

public sealed class Altavan193StartTests : IDisposable
{
    /// <summary>
    /// The ALTAVAN desktop's bootstrapper below the window: it loads the Test environment from the profile
    /// folder and builds its container from its modules, as Start does, without the log4net set-up that
    /// one process can make only once (115's start test makes it), the splash screen and the WPF
    /// application registered as the environment switcher.
    /// </summary>
    private sealed class TestBootstrapper(string profileFolderPath) : Bootstrapper(QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.ApplicationMetadata.Instance, profileFolderPath)
    {
        public IContainer BuildContainer()
        {
            // Walks four base types up to the class that declares the non-public
            // TryLoadEnvironment. If the hierarchy depth changes, GetMethod returns null and the
            // null-forgiving operator turns that into an exception here.
            var loaded = (bool)typeof(TestBootstrapper).BaseType!.BaseType!.BaseType!.BaseType!
                .GetMethod("TryLoadEnvironment", BindingFlags.Instance | BindingFlags.NonPublic)!
                .Invoke(this, [(EnvironmentType?)EnvironmentType.Test])!;
            // Makes a failed load stop the test at this point, rather than letting the container
            // be built without a loaded environment.
            Assert.True(loaded);

            var builder = new ContainerBuilder();
            ConfigureContainerDefault(builder);
            // Runs after the default registrations, with the Test environment and both startup
            // flags off.
            ConfigureContainer(builder, new Startup(EnvironmentType.Test, false, false));
            return builder.Build();
        }

        /// <summary>
        /// A no-op switcher, so nothing in the container can relaunch the process.
        /// </summary>
        protected override void RegisterEnvironmentSwitcher(ContainerBuilder builder) =>
            builder.RegisterInstance(new Switcher()).As<ILiveStatsEnvironmentSwitcher>();

    }

    private sealed class Switcher : ILiveStatsEnvironmentSwitcher
    {
        public void SwitchEnvironment(EnvironmentType environmentType) { }
    }

    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own folder and
    /// container.
    /// </summary>
    private readonly string _profile = Path.Combine(Path.GetTempPath(), "altavan193-" + Guid.NewGuid().ToString("N"));
    private readonly IContainer _container;

    public Altavan193StartTests()
    {
        // The local store's key is a hidden setting the defaults do not hold; the test environment is given one.
        var environment = new QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.LiveStatsEnvironmentFactory().CreateLiveStatsEnvironment(EnvironmentType.Test, _profile);
        environment.Use();
        // Parsing into a JObject and writing it back keeps every key the factory wrote and changes
        // only the two set below.
        var config = JObject.Parse(File.ReadAllText(environment.ConfigFilePath));
        config["localStoragePassword"] = "test-store-key";
        // The Altavan defaults name no licensing service; the test's points at this machine.
        config["licensingBaseUrl"] = "http://127.0.0.1:9/";
        // Must be written before BuildContainer, because loading the environment reads this file.
        File.WriteAllText(environment.ConfigFilePath, config.ToString());

        _container = new TestBootstrapper(_profile).BuildContainer();
    }

    public void Dispose()
    {
        // The container is disposed before the folder is deleted, and the recursive delete removes
        // everything the run wrote.
        _container.Dispose();
        Directory.Delete(_profile, true);
    }

    [Fact]
    public void The_container_built_from_its_modules_starts_the_game_host_and_registers_its_hubs_and_the_Altavan_rules()
    {
        // The game host must start without throwing before any assertion runs.
        _container.Resolve<IGameHost>().Start();

        Assert.True(_container.IsRegistered<MatchHub>());
        Assert.True(_container.IsRegistered<ExistingGamesHub>());
        Assert.True(_container.IsRegistered<ApplicationSupportHub>());
        Assert.True(_container.IsRegistered<GameManager>());
        using var scope = _container.BeginLifetimeScope();
        // Each hub is resolved in a child lifetime scope, so per-scope registrations work.
        // Assert.All tries every hub and reports each failure.
        Assert.All(RegisteredHubs.Of(_container), hub => scope.Resolve(hub));

        var rules = _container.Resolve<IDefaultGameRulesetProvider>().Get();
        Assert.True(rules.Setup.Configuration.IsExhibitionTeamTypeEnabled);

        // IsType requires this exact class; a subclass would fail.
        Assert.IsType<AsyncTcpTvFeedListener>(_container.Resolve<ITvFeedListener>());
        Assert.NotNull(_container.Resolve<ICommandSender>());
    }

    [Fact]
    public async Task A_graphics_client_connecting_over_TCP_subscribes_with_its_parameters_message()
    {
        var listener = _container.Resolve<ITvFeedListener>();
        var clients = _container.Resolve<ITvFeedClientManager>();
        var connected = new TaskCompletionSource();
        clients.ClientConnected += (_, _) => connected.TrySetResult();
        var subscribed = new TaskCompletionSource<QuadeTra.LiveStats.Basketball.TvFeed.Clients.ITvFeedClient>();
        clients.ClientSubscribed += (_, e) => subscribed.TrySetResult((QuadeTra.LiveStats.Basketball.TvFeed.Clients.ITvFeedClient)e.Client);

        // Binding to port 0 makes the OS pick a free port. The port is read and then released so
        // the feed listener can take it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var started = new TaskCompletionSource();
        listener.Started += (_, _) => started.TrySetResult();
        // Not awaited; the Started event marks readiness instead. Each ten-second wait turns a
        // hang into a TimeoutException.
        listener.StartListenerAsync(port);
        await started.Task.WaitAsync(TimeSpan.FromSeconds(10));

        using var graphics = new TcpClient();
        await graphics.ConnectAsync(IPAddress.Loopback, port);
        // Waits for the connect event, so the message goes to a client the manager already tracks.
        await connected.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // One CRLF-terminated JSON line whose types value is "se, box". The test expects se and
        // box to be subscribed and pbp not.
        await graphics.GetStream().WriteAsync(Encoding.UTF8.GetBytes("{\"type\":\"parameters\",\"types\":\"se, box\"}\r\n"));

        var client = await subscribed.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.True(client.SubscribedMessageTypes.Contains(MessageType.se));
        Assert.True(client.SubscribedMessageTypes.Contains(MessageType.box));
        Assert.False(client.SubscribedMessageTypes.Contains(MessageType.pbp));

        // After stopping, IsListening must report false.
        listener.StopListener();
        Assert.False(listener.IsListening);
    }
}
