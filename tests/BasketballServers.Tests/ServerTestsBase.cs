/*
 * Starts a basketball server as a child dotnet process for each test, in a temporary profile whose
 * config file points every remote service at a closed local port. Its stdout and stderr go into
 * one shared buffer, and setup polls its root URL until it answers. Subclasses name their
 * ReportingHub box score method. The shared test then drives a game over the SignalR hubs, from
 * setup through match recording to the report, and reads the words of the PDF that comes back.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BasketballServers.Tests;

/// <summary>A basketball server started through its own Program on a free port, with its profile in a temporary folder.</summary>
public abstract class ServerTestsBase<TApplication> : IAsyncLifetime
{
    /// <summary>
    /// Passed to the server with -f as its profile folder.
    /// </summary>
    private readonly string _profile = Directory.CreateTempSubdirectory("basketball-server-").FullName;
    /// <summary>
    /// Written by the output and error handlers, which can run on different threads, so every
    /// access locks it.
    /// </summary>
    private readonly StringWriter _output = new();
    private Process _server;

    public string Url { get; private set; }

    public async Task InitializeAsync()
    {
        var port = FreePort();
        // The trailing slash lets Connect append "hubs/" plus a hub name directly.
        Url = $"http://localhost:{port}/";
        // Remote services (licence server, webapi, EULA, updates) point at a closed local port: they fail as unreachable.
        var closed = $"http://127.0.0.1:{FreePort()}/";
        var config = Directory.CreateDirectory(Path.Combine(_profile, "TEST", "config")).FullName;
        // The live-stream host is given as a bare IP address without scheme, unlike the other URL
        // entries.
        File.WriteAllText(Path.Combine(config, "config.json"), new JObject
        {
            ["localStoragePassword"] = "server-tests",
            ["licensingBaseUrl"] = closed,
            ["eulaContentUrl"] = closed,
            ["eulaHashUrl"] = closed,
            ["autoUpdaterServiceBaseUrl"] = closed,
            ["autoUpdaterBootstrapperUrl"] = closed,
            ["releaseNotesServiceUrl"] = closed,
            ["dataWareHouseRestServiceHost"] = closed,
            ["dataWareHousePreMatchServiceHost"] = closed,
            ["dataWareHouseLiveStreamServiceHost"] = "127.0.0.1"
        }.ToString());

        // The assembly holding TApplication is the server program itself, run through dotnet.
        var program = typeof(TApplication).Assembly.Location;
        _server = new Process
        {
            StartInfo = new ProcessStartInfo("dotnet")
            {
                ArgumentList = { program, "--test", "--webHostPort", port.ToString(), "-f", _profile },
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            }
        };
        // At the end of the stream e.Data is null, and WriteLine then adds an empty line.
        _server.OutputDataReceived += (_, e) => { lock (_output) _output.WriteLine(e.Data); };
        _server.ErrorDataReceived += (_, e) => { lock (_output) _output.WriteLine(e.Data); };
        _server.Start();
        // Reading starts only after Start; an unread redirected pipe can fill and stall the child.
        _server.BeginOutputReadLine();
        _server.BeginErrorReadLine();

        using var http = new HttpClient();
        // Retries every 250 ms for up to 60 seconds. Any HTTP response counts as ready, because
        // GetAsync does not throw on error statuses. Once the deadline passes the catch filter is
        // false, so the connection error escapes and fails the setup.
        for (var deadline = DateTime.UtcNow.AddSeconds(60); ; await Task.Delay(250))
        {
            // A server that dies during startup fails at once, with its captured output in the
            // message.
            Assert.False(_server.HasExited, "The server stopped during its start:\n" + Output());
            try { await http.GetAsync(Url); return; }
            catch (HttpRequestException) when (DateTime.UtcNow < deadline) { }
        }
    }

    public Task DisposeAsync()
    {
        // Kill(true) also ends any child processes the server started.
        if (!_server.HasExited) _server.Kill(true);
        _server.Dispose();
        return Task.CompletedTask;
    }

    protected string Output() { lock (_output) return _output.ToString(); }

    /// <summary>
    /// Binding to port 0 lets the OS choose an unused loopback port, which is read back and then
    /// released.
    /// </summary>
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>The server's box score on ReportingHub.</summary>
    protected abstract string BoxScoreReport { get; }

    protected async Task<HubConnection> Connect(string hub)
    {
        // The Newtonsoft protocol makes untyped results come back as JObject, which the tests
        // index by name.
        var connection = new HubConnectionBuilder().WithUrl(Url + "hubs/" + hub).AddNewtonsoftJsonProtocol().Build();
        await connection.StartAsync();
        return connection;
    }

    /// <summary>
    /// A game created on GameSetupHub, opened again by the set-up screen and given two teams of five, then started and
    /// given a time-out and a three-pointer on MatchHub, which the match read model and the box score PDF show; a
    /// time-out before the game is refused.
    /// </summary>
    [Fact]
    public async Task GameSetupHub_creates_a_game_that_MatchHub_records_and_ReportingHub_reports()
    {
        await using var setup = await Connect("GameSetupHub");
        var game = (JObject)(await setup.InvokeAsync<JObject>("CreateNewSetup", Request()))["gameSetup"];
        var id = (string)game["fixtureId"];
        Assert.Equal(id, (string)(await setup.InvokeAsync<JObject>("GetSetup", Request(), id))["gameSetup"]["fixtureId"]);
        game["generalInfo"]["competitionName"] = "Test Cup";
        foreach (var (team, code, color) in new[] { ("team1", "HOM", "FF0000"), ("team2", "AWA", "0000FF") })
        {
            // The chained assignment gives name, shortName and shortCode the same three-letter
            // code.
            game[team + "Info"]["name"] = game[team + "Info"]["shortName"] = game[team + "Info"]["shortCode"] = code;
            game[team + "Info"]["primaryColor"] = color;
            game[team + "Info"]["secondaryColor"] = "FFFFFF";
            // Shirt numbers are index plus 4, so the first player wears 4 and gets the surname
            // "team14", which the PDF check later searches for.
            foreach (var (player, number) in game[team + "Players"].Select((player, index) => (player, index + 4)))
            {
                player["name"] = "Player";
                player["surname"] = team + number;
                player["shirtNumber"] = number.ToString();
                player["isActive"] = true;
            }
        }
        // Each save receives the whole edited setup object.
        foreach (var save in new[] { "SaveGameInformation", "SaveTeamsInformation", "SavePlayersInformation" })
        {
            await setup.InvokeCoreAsync(save, [Request(), id, game]);
        }
        await setup.InvokeAsync("SavePrintSettings", Request(), id, game["printSettings"]);

        await using var hub = await Connect("MatchHub");
        // Prepends a fresh Request and the fixture id to every MatchHub call.
        Task Call(string method, params object[] args) => hub.InvokeCoreAsync(method, [Request(), id, .. args]);
        // Before StartPreGame the hub refuses a time-out, and its message crosses to the client as
        // a HubException.
        var refused = await Assert.ThrowsAsync<Microsoft.AspNetCore.SignalR.HubException>(() => Call("RecordTimeOut", 600000, "full", "team1"));
        Assert.Contains("Not in game state", refused.Message);
        await Call("StartPreGame");
        // Read after pre-game starts, to get the player ids needed for the starting five.
        var match = await hub.InvokeAsync<JObject>("Get", Request(), id);
        await Call("SetStartingFive", match["team1Players"].Select(p => (long)p["id"]).ToArray(), match["team2Players"].Select(p => (long)p["id"]).ToArray());
        await Call("StartMatch");
        await Call("RecordTimeOut", 600000, "full", "team1");
        // Polls Get up to 50 times, 100 ms apart, for about 5 seconds; the assert after the loop
        // fails if the count never reaches 1.
        for (var attempt = 0; (int)match["team1Scoreboard"]["fullTimeoutsTaken"] != 1 && attempt < 50; attempt++)
        {
            await Task.Delay(100);
            match = await hub.InvokeAsync<JObject>("Get", Request(), id);
        }
        Assert.Equal(1, (int)match["team1Scoreboard"]["fullTimeoutsTaken"]);

        await Call("StartClock", 600000);
        await Call("RecordFieldGoal", "team1", false, 590000, new JObject { ["x"] = 80, ["y"] = 50, ["area"] = "outsideCenter", ["scoringPoints"] = "three" });
        for (var attempt = 0; !match["gameActions"].Any(a => a["shot"] is JObject) && attempt < 50; attempt++)
        {
            await Task.Delay(100);
            match = await hub.InvokeAsync<JObject>("Get", Request(), id);
        }
        // The shot is allocated to team1's shirt 4, whose surname is "team14".
        await Call("AllocateFieldGoalToPlayer", (int)match["gameActions"].First(a => a["shot"] is JObject)["shot"]["id"], (int)match["team1Players"].First(p => (string)p["shirtNumber"] == "4")["id"]);

        await using var reporting = await Connect("ReportingHub");
        var generated = new TaskCompletionSource<JObject>();
        // TrySetResult keeps only the first report if the callback fires more than once.
        reporting.On<string, JObject>("OnReportGenerated", (_, report) => generated.TrySetResult(report));
        await reporting.InvokeAsync(BoxScoreReport, Request(), new JObject { ["fixtureId"] = id, ["configuration"] = new JObject() });
        // The report arrives as base64 in "data"; the wait fails after 60 seconds.
        var pdf = Convert.FromBase64String((string)(await generated.Task.WaitAsync(TimeSpan.FromSeconds(60)))["data"]);
        using var document = UglyToad.PdfPig.PdfDocument.Open(pdf);
        var text = string.Join(" ", document.GetPages().SelectMany(page => page.GetWords()).Select(word => word.Text));
        // The scorer's row (up to the next player's name): one field goal and one three-pointer made of one, 3 points.
        var row = text[text.IndexOf("team14")..text.IndexOf("team15")].Split(' ');
        Assert.Equal(2, row.Count(value => value is "1-1" or "1/1"));
        Assert.Contains("3", row);
    }

    /// <summary>
    /// Every call gets a new correlation id and the current UTC time.
    /// </summary>
    protected static JObject Request() => new() { ["correlationId"] = Guid.NewGuid(), ["timeStampUtc"] = DateTime.UtcNow };
}
