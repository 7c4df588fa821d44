/*
 * Runs the pre-match checks end to end. One Machine object acts as runner handler, power supply,
 * in-venue listener and system information, either healthy or poor. A LocalHttpServer answers the
 * data warehouse's check endpoints, and a raw TCP listener answers the live-stream health check.
 * The theory expects all twelve tests to be executed, passing on the healthy machine and failing
 * on the poor one. The second test posts a results suite and checks which tests are uploaded and
 * how each is marked.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.DataWarehouse.Settings;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.PreMatchTests.Runners;
using QuadeTra.LiveStats.Utils.PowerManagement;
using Xunit;

namespace Services.Tests;

public class PreMatchTestsTests
{
    /// <summary>
    /// The events are declared but never raised.
    /// </summary>
    private sealed class Machine(bool healthy) : IPreMatchTestsRunnerHandler, IPowerSupplyStatusProvider, IInVenueFeedListenerStatus, ISystemInformationProvider
    {
        public event EventHandler<PreMatchTestsEventArgs>? PreMatchTestsReset;
        public event EventHandler<PowerSupplyStatusChangedEventArgs>? PowerSupplyStatusChanged;
        /// <summary>
        /// Healthy means on battery at 80 %; poor means on AC at 20 %.
        /// </summary>
        public PowerSupplyStatus Status { get; } = new(true, healthy ? PowerSource.Battery : PowerSource.Ac, healthy ? 80 : 20);
        public bool IsListening => healthy;
        /// <summary>
        /// Recomputed on each read, so it always matches GetSystemInformation.
        /// </summary>
        public SystemInformation LastSystemInformation => GetSystemInformation();
        public SystemInformation GetSystemInformation() => healthy
            ? new() { ScreenWidthPx = 1920, ScreenHeightPx = 1080, RamTotalMemoryMb = 8192, FreeDiskSpaceMb = 50000, OperatingSystemVersion = "10.0" }
            : new() { ScreenWidthPx = 1024, ScreenHeightPx = 600, RamTotalMemoryMb = 1024, FreeDiskSpaceMb = 100, OperatingSystemVersion = "6.1" };
    }

    /// <summary>The data warehouse's check endpoints on 127.0.0.1: answered when healthy, refused otherwise.</summary>
    private static LocalHttpServer Warehouse(bool healthy) => new((request, _) => !healthy
        ? LocalHttpServer.Text(500, "{}")
        : request.Url!.AbsolutePath switch
        {
            "/test/internet" => LocalHttpServer.Text(200, "{\"success\":true}"),
            "/test/time" => LocalHttpServer.Text(200, $"{{\"check\":\"{DateTime.UtcNow:O}\"}}"),
            "/test/downloadspeed" => LocalHttpServer.Text(200, new string('a', 2_000_000)),
            _ => LocalHttpServer.Text(200, "{}")
        });

    /// <summary>A live-stream health endpoint on 127.0.0.1 answering one check.</summary>
    private static int LiveStream(bool healthy)
    {
        // The poor case returns a port with nothing listening on it, so the health check's
        // connection is refused.
        if (!healthy)
        {
            return LocalHttpServer.FreePort();
        }

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Accepts exactly one connection, reads up to 2048 bytes of the request without parsing
        // them, replies and then stops listening, so only one check can succeed.
        _ = Task.Run(async () =>
        {
            using var socket = await listener.AcceptSocketAsync();
            await socket.ReceiveAsync(new byte[2048]);
            // The reply has no Content-Length; the body ends when the socket is disposed at the
            // end of the lambda.
            await socket.SendAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\n\r\n{\"healthCheck\":[{\"stream\":\"Pass\",\"feed\":\"Pass\"}]}"));
            listener.Stop();
        });
        // The port is read right after Start, before the background accept runs.
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    private static PreMatchTestClient Client(LocalHttpServer warehouse)
        => new(Options.Create(new PreMatchTestSettings { BaseUri = warehouse.BaseUri, SportIdentifier = "basketball", Timeout = TimeSpan.FromSeconds(10) }));

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task EachRunnerPassesOnAHealthyMachineAndFailsOnAPoorOne(bool healthy)
    {
        using var warehouse = Warehouse(healthy);
        var machine = new Machine(healthy);
        // The base URI has no port; the port comes from the list.
        var liveStream = new LiveStreamHealthCheckClient(new Uri("http://127.0.0.1"), [LiveStream(healthy)]);
        using var runner = new PreMatchTestsRunner(machine, machine, Client(warehouse), liveStream, machine, machine);
        var seen = new List<TestState>();
        // Each event adds its distinct states, so finding Executing shows that at least one update
        // was seen mid-run.
        runner.TestsStateChanged += (_, e) => seen.AddRange(e.Tests.Select(t => t.State).Distinct());

        // The assertions read this same array after RunTests, so the run must update these objects
        // rather than replace them.
        var tests = runner.GetOrCreateTests("fx-1");
        await runner.RunTests("fx-1", Guid.NewGuid());

        Assert.Equal(12, tests.Length);
        Assert.Contains(TestState.Executing, seen);
        Assert.All(tests, t => Assert.Equal((TestState.Executed, healthy), (t.State, t.Passed)));
    }

    [Fact]
    public async Task OnlyExecutedTestsThatAreNotLocalAreUploaded()
    {
        using var warehouse = Warehouse(true);
        Test Make(TestType type, TestState state, bool passed) => new() { Type = type, State = state, Passed = passed, Values = new() };

        // Four tests: one executed and passed, one executed and failed, one still executing, and
        // one LocalEnvironment test executed and passed. Only the first two are expected in the
        // upload.
        var sent = await Client(warehouse).SendTestResults(7, 9,
            new ApplicationInformation { ApplicationDisplayName = "LiveStats", ApplicationEnvironment = EnvironmentType.Production },
            new Machine(true).GetSystemInformation(), "wifi",
            [
                Make(TestType.PowerStatus, TestState.Executed, true),
                Make(TestType.Memory, TestState.Executed, false),
                Make(TestType.UploadSpeed, TestState.Executing, false),
                Make(TestType.LocalEnvironment, TestState.Executed, true)
            ],
            [new Statistician { Id = 5, Role = StatisticianRole.Operator }]);

        Assert.True(sent);
        var (_, path, body) = Assert.Single(warehouse.Requests);
        // The path is built from SportIdentifier "basketball".
        Assert.Equal("/basketball/results", path);
        var suite = JObject.Parse(Encoding.UTF8.GetString(body));
        // The JSONPath finds every testType at any depth, and testResult is read from the object
        // that holds it: the token's parent is the property, and that property's parent is the
        // object. The order follows the input order.
        Assert.Equal(["POWER_STATUS:PASS", "MEMORY:FAIL"],
            suite.SelectTokens("$..testType").Select(t => $"{t}:{t.Parent!.Parent!["testResult"]}"));
    }
}
