using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json.Linq;

namespace Basketball.Program.Tests;

/// <summary>
/// A training game created through ExistingGamesHub as a statistician starts one, then opened
/// through MatchHub.
/// </summary>
public sealed class RecordedGame
{
    public string Id { get; private init; } = "";

    public JObject Setup { get; private init; } = new();

    public JObject Match { get; private set; } = new();

    /// <summary>The match as MatchHub first opened it.</summary>
    public JObject Opened { get; private set; } = new();

    public static async Task<RecordedGame> RecordAsync(ProgramHost host)
    {
        await using var games = await host.ConnectAsync("ExistingGamesHub");
        var setup = (JObject)(await games.InvokeAsync<JObject>("CreateTrainingGame", ProgramHost.Request()))["gameSetup"]!;
        var game = new RecordedGame { Id = (string)setup["fixtureId"]!, Setup = setup };
        await using var hub = await host.ConnectAsync("MatchHub");
        game.Match = game.Opened = await hub.InvokeAsync<JObject>("Get", ProgramHost.Request(), game.Id);
        return game;
    }

    /// <summary>
    /// Sets up the game, teams, players and print settings as a statistician fills the setup
    /// screens (team colours that differ, players active), starts the match and records a made
    /// field goal, a non-shooting foul on an away starter, a home substitution and a home time-out
    /// through MatchHub; the match is read back once the read model holds the time-out, in the
    /// scoreboard and as the latest action (the two follow as separate updates).
    /// </summary>
    public async Task PlayAsync(ProgramHost host)
    {
        foreach (var (team, color) in new[] { ("team1", "FF0000"), ("team2", "0000FF") })
        {
            Setup[team + "Info"]!["primaryColor"] = color;
            Setup[team + "Info"]!["secondaryColor"] = "FFFFFF";
            foreach (var player in Setup[team + "Players"]!)
            {
                player["isActive"] = true;
            }
        }
        await using var setup = await host.ConnectAsync("GameSetupHub");
        foreach (var save in new[] { "SaveGameInformation", "SaveTeamsInformation", "SavePlayersInformation" })
        {
            await setup.InvokeCoreAsync(save, [ProgramHost.Request(), Id, Setup]);
        }
        await setup.InvokeCoreAsync("SavePrintSettings", [ProgramHost.Request(), Id, Setup["printSettings"]!]);
        await using var hub = await host.ConnectAsync("MatchHub");
        Task Call(string method, params object[] args) => hub.InvokeCoreAsync(method, [ProgramHost.Request(), Id, .. args]);
        await Task.Delay(1000);
        Match = await hub.InvokeAsync<JObject>("Get", ProgramHost.Request(), Id);
        await Call("StartPreGame");
        await Call("SetStartingFive", PlayerIds("team1")[..5], PlayerIds("team2")[..5]);
        await Call("StartMatch");
        await Call("RecordFieldGoal", "team1", false, 590000, Position("two"));
        await Call("RecordFoul", "team2", 580000, Position("two"));
        var foul = (int)(await ReadUntilAsync(hub, m => m["gameActions"]![0]!["foul"] != null))["gameActions"]![0]!["foul"]!["id"]!;
        await Call("AllocateFoul", foul, PlayerIds("team2")[0], "player");
        await Call("AssignFoulType", foul, "nonShooting");
        await Call("RecordSubstitution", 570000, PlayerIds("team1")[1..6], PlayerIds("team2")[..5]);
        await Call("StopClock", 560000);
        await Call("RecordTimeOut", 560000, "full", "team1");
        await ReadUntilAsync(hub, m => (int)m["team1Scoreboard"]!["fullTimeoutsTaken"]! == 1 && m["gameActions"]![0]!["timeOut"] != null);
    }

    public long[] PlayerIds(string team) => Match[team + "Players"]!.Select(p => (long)p["id"]!).ToArray();

    public JObject Player(string team, long id) => (JObject)Match[team + "Players"]!.Single(p => (long)p["id"]! == id);

    public static JObject Position(string points) => new() { ["x"] = 10, ["y"] = 10, ["area"] = points == "two" ? "inThePaint" : "outsideCenter", ["scoringPoints"] = points };

    /// <summary>
    /// Reads the match until it shows what was recorded (the read model follows the recorded events
    /// a moment later), for five seconds at most.
    /// </summary>
    public async Task<JObject> ReadUntilAsync(HubConnection hub, Func<JObject, bool> recorded)
    {
        for (var attempt = 0; ; attempt++)
        {
            Match = await hub.InvokeAsync<JObject>("Get", ProgramHost.Request(), Id);
            if (recorded(Match) || attempt == 50)
            {
                return Match;
            }
            await Task.Delay(100);
        }
    }
}
