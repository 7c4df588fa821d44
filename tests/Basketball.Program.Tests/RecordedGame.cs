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

    public static async Task<RecordedGame> RecordAsync(ProgramHost host)
    {
        await using var games = await host.ConnectAsync("ExistingGamesHub");
        var setup = (JObject)(await games.InvokeAsync<JObject>("CreateTrainingGame", ProgramHost.Request()))["gameSetup"]!;
        var game = new RecordedGame { Id = (string)setup["fixtureId"]!, Setup = setup };
        await using var hub = await host.ConnectAsync("MatchHub");
        game.Match = await hub.InvokeAsync<JObject>("Get", ProgramHost.Request(), game.Id);
        return game;
    }

    /// <summary>
    /// Sets up the teams and players as a statistician fills the setup screens (team colours that
    /// differ, players active), starts the match and records a made field goal, a foul, a
    /// substitution and a time-out through MatchHub; returns the match read back.
    /// </summary>
    public async Task<JObject> PlayAsync(ProgramHost host)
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
        await using var hub = await host.ConnectAsync("MatchHub");
        Task Call(string method, params object[] args) => hub.InvokeCoreAsync(method, [ProgramHost.Request(), Id, .. args]);
        await Task.Delay(1000);
        var match = await hub.InvokeAsync<JObject>("Get", ProgramHost.Request(), Id);
        long[] Ids(string team) => match[team + "Players"]!.Select(p => (long)p["id"]!).ToArray();
        var position = new JObject { ["x"] = 10, ["y"] = 10, ["area"] = "inThePaint", ["scoringPoints"] = "two" };
        await Call("StartPreGame");
        await Call("SetStartingFive", Ids("team1")[..5], Ids("team2")[..5]);
        await Call("StartMatch");
        await Call("RecordFieldGoal", "team1", false, 590000, position);
        await Call("RecordFoul", "team2", 580000, position);
        await Call("RecordSubstitution", 570000, Ids("team1")[1..6], Ids("team2")[..5]);
        await Call("StopClock", 560000);
        await Call("RecordTimeOut", 560000, "full", "team1");
        return await hub.InvokeAsync<JObject>("Get", ProgramHost.Request(), Id);
    }
}
