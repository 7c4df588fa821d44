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
}
