/*
 * Drives the running program end to end over SignalR, the way the scoresheet screen does. One
 * ProgramHost is shared by every test in the class through the Host fixture, and each test opens
 * its own training game, so fixture ids keep the tests apart. The Game helper holds one connection
 * to the GameHub and one to the GameActionHub, and it records every action and scoreboard the
 * action hub broadcasts. It polls those records because commands return before their broadcasts
 * arrive. Tests send a command, then wait on the records for the ids and states the next command
 * needs.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json.Linq;
using QuadeTra.LiveStats.Hubs;
using Xunit;

namespace Volleyball.Program.Tests;

/// <summary>
/// The program's hubs driven as the scoresheet screen drives them: a SignalR client per hub, the
/// action ids taken from the actions the GameActionHub broadcasts.
/// </summary>
public sealed class ProgramTests(ProgramTests.Host host) : IClassFixture<ProgramTests.Host>
{
    /// <summary>
    /// xUnit creates this once for the class and disposes it after the last test, so the program
    /// starts and stops only once.
    /// </summary>
    public sealed class Host : IAsyncLifetime
    {
        public ProgramHost Program { get; private set; }
        public Task InitializeAsync() { Program = new ProgramHost(); return Task.CompletedTask; }
        public Task DisposeAsync() => Program.DisposeAsync().AsTask();
    }

    /// <summary>
    /// Each read gives a new correlation id and timestamp, so every hub call carries its own
    /// request metadata.
    /// </summary>
    private static RequestMetadata Metadata => new() { CorrelationId = Guid.NewGuid(), TimeStampUtc = DateTime.UtcNow };

    /// <summary>A training game opened on the GameHub, with the game actions and scoreboards it broadcasts.</summary>
    private sealed class Game : IAsyncDisposable
    {
        /// <summary>
        /// Holds the latest state of each action by id, so an update replaces the earlier copy.
        /// This dictionary's lock also guards _deleted and Scoreboard, because SignalR runs the
        /// handlers off the test's thread.
        /// </summary>
        private readonly Dictionary<Guid, JObject> _actions = new();
        /// <summary>
        /// Ids of actions deleted by broadcast; Last skips them and WasDeleted polls for them.
        /// </summary>
        private readonly List<Guid> _deleted = new();

        public HubConnection GameHub { get; private set; }
        public HubConnection Actions { get; private set; }
        public JObject Opened { get; private set; }
        public JObject Scoreboard { get; private set; }
        /// <summary>
        /// Read from the opened game, so Opened must be set before this is used.
        /// </summary>
        public string FixtureId => (string)Opened["fixtureId"];

        /// <summary>The id of a player of the team (its n-th player).</summary>
        public long Player(string team, int n) => (long)Opened["setup"][team]["players"][n]["id"]["liveStatsId"];

        public static async Task<Game> Open(ProgramHost host)
        {
            var game = new Game { GameHub = await host.ConnectAsync("GameHub"), Actions = await host.ConnectAsync("GameActionHub") };
            // The handlers are registered before CreateNewTrainingGame is invoked, so the
            // OnGameOpened broadcast and the first action broadcasts cannot arrive unhandled.
            var opened = new TaskCompletionSource<JObject>();
            game.GameHub.On<Guid, JObject>("OnGameOpened", (_, g) => opened.TrySetResult(g));
            game.Actions.On<Guid, string, Guid?, JObject>("OnGameActionAddedAfter", (_, _, _, a) => game.Keep(a));
            game.Actions.On<Guid, string, JObject>("OnGameActionUpdated", (_, _, a) => game.Keep(a));
            game.Actions.On<Guid, string, JObject>("OnGameActionDeleted", (_, _, a) => { lock (game._actions) game._deleted.Add((Guid)a["id"]); });
            game.Actions.On<Guid, string, JObject>("OnScoreboardChanged", (_, _, s) => { lock (game._actions) game.Scoreboard = s; });
            await game.GameHub.InvokeAsync("CreateNewTrainingGame", Metadata, "indoor");
            // Waits at most 30 seconds for the opened game.
            game.Opened = await opened.Task.WaitAsync(TimeSpan.FromSeconds(30));
            // The opened game's first action is recorded too, and CoinTossAndLineups treats it as
            // the coin toss.
            game.Keep((JObject)game.Opened["actionLog"][0]);
            return game;
        }

        private void Keep(JObject action)
        {
            lock (_actions) _actions[(Guid)action["id"]] = action;
        }

        /// <summary>
        /// Every action-hub command takes fresh request metadata and the fixture id first, so
        /// callers pass only the remaining arguments.
        /// </summary>
        public Task Send(string method, params object[] args) =>
            Actions.InvokeCoreAsync(method, [Metadata, FixtureId, .. args]);

        /// <summary>The last action of the type, once the broadcasts have caught up with the command.</summary>
        public async Task<JObject> Last(string type, Func<JObject, bool> where = null)
        {
            // Polls up to 100 times at 50 ms intervals, about five seconds. An action counts only
            // if it has the type, is not deleted and meets the optional condition.
            for (var i = 0; i < 100; i++)
            {
                lock (_actions)
                {
                    var found = _actions.Values.LastOrDefault(a => (string)a["type"] == type && !_deleted.Contains((Guid)a["id"]) && (where == null || where(a)));
                    if (found != null) return found;
                }
                await Task.Delay(50);
            }
            throw new TimeoutException($"No {type} action was broadcast.");
        }

        public async Task<bool> WasDeleted(Guid id)
        {
            // Uses the same five-second polling as Last, but a missing deletion returns false
            // instead of throwing, so the caller's assertion reports it.
            for (var i = 0; i < 100; i++)
            {
                lock (_actions) if (_deleted.Contains(id)) return true;
                await Task.Delay(50);
            }
            return false;
        }

        public async Task<JObject> ScoreboardWhere(Func<JObject, bool> condition)
        {
            for (var i = 0; i < 100; i++)
            {
                // The condition runs under the lock because the handler may replace Scoreboard at
                // any moment.
                lock (_actions) if (Scoreboard != null && condition(Scoreboard)) return Scoreboard;
                await Task.Delay(50);
            }
            throw new TimeoutException("The scoreboard did not come back as expected: " + Scoreboard);
        }

        /// <summary>Serves and wins a rally for the team (its first player serves).</summary>
        public async Task Point(string team)
        {
            await Send("ServeBallAndStartRally", team, (int)Player(team, 0), 1);
            // The open rally is the one that has no winner yet.
            var rally = await Last("rally", r => r["winnerTeamId"].Type == JTokenType.Null);
            await Send("AddPointAndCloseRally", (Guid)rally["id"], team);
            // Waits until that same rally shows a winner, so the next Point cannot pick up this
            // rally as still open.
            await Last("rally", r => (Guid)r["id"] == (Guid)rally["id"] && r["winnerTeamId"].Type != JTokenType.Null);
        }

        /// <summary>The coin toss (team one serves) and the line-ups the program adds once it is confirmed.</summary>
        public async Task CoinTossAndLineups()
        {
            // The program adds the line-up action only after this coin toss is confirmed, which is
            // why Last waits for it below.
            var coinToss = (Guid)Opened["actionLog"][0]["id"];
            await Send("SetCoinTossWinnerTeam", coinToss, "teamOne");
            await Send("SetCoinTossTeamChoice", coinToss, "teamOne", "serve");
            await Send("SetCoinTossTeamChoice", coinToss, "teamTwo", "leftSide");
            await Send("ConfirmAction", coinToss);
            var lineup = (Guid)(await Last("lineup"))["id"];
            // Player i of the first six goes to position i + 1 and player 0 serves. For example,
            // the second player (index 1) stands at position 2, which the substitution test relies
            // on.
            object Line(string team) => Enumerable.Range(0, 6).Select(i => new { position = i + 1, playerId = Player(team, i), isServing = i == 0 }).ToList();
            await Send("SetStartingLineups", lineup, Line("teamOne"), Line("teamTwo"));
            await Send("ConfirmAction", lineup);
            // StartGameset needs nothing beyond the metadata and fixture id that Send adds.
            await Send("StartGameset");
        }

        public async ValueTask DisposeAsync()
        {
            await GameHub.DisposeAsync();
            await Actions.DisposeAsync();
        }
    }

    [Fact]
    public async Task A_training_game_is_set_up_recorded_to_the_end_of_a_set_listed_and_its_scoresheet_generated()
    {
        await using var game = await Game.Open(host.Program);
        var setup = game.Opened["setup"];

        // Teams, players and officials through the GameHub.
        var teamsUpdated = new TaskCompletionSource<JObject>();
        var playersUpdated = new TaskCompletionSource<JArray>();
        var officialsUpdated = new TaskCompletionSource<JArray>();
        // Each handler keeps only the first broadcast, and from it only team one's data.
        game.GameHub.On<Guid, string, JObject, JObject>("OnTeamDetailsUpdated", (_, _, one, _) => teamsUpdated.TrySetResult(one));
        game.GameHub.On<Guid, string, JArray, JArray>("OnPlayersDetailsUpdated", (_, _, one, _) => playersUpdated.TrySetResult(one));
        game.GameHub.On<Guid, string, JArray>("OnOfficialsUpdated", (_, _, officials) => officialsUpdated.TrySetResult(officials));
        // Copies are edited so that the opened setup, which Player reads, keeps its original
        // values.
        var teamOne = (JObject)setup["teamOne"].DeepClone();
        teamOne["name"] = "Kaunas Blockers";
        await game.GameHub.InvokeAsync("UpdateTeamDetails", Metadata, game.FixtureId, teamOne, setup["teamTwo"]);
        Assert.Equal("Kaunas Blockers", (string)(await teamsUpdated.Task.WaitAsync(TimeSpan.FromSeconds(10)))["name"]);
        var players = (JArray)setup["teamOne"]["players"].DeepClone();
        // Index 6 is the seventh player, outside the six that the line-ups use.
        players[6]["lastName"] = "Petrauskas";
        await game.GameHub.InvokeAsync("UpdatePlayerDetails", Metadata, game.FixtureId, players, setup["teamTwo"]["players"]);
        Assert.Equal("Petrauskas", (string)(await playersUpdated.Task.WaitAsync(TimeSpan.FromSeconds(10)))[6]["lastName"]);
        var officials = (JArray)setup["officials"].DeepClone();
        // The new official is appended to the existing list, and the whole details object goes
        // back with the unchanged game details and ruleset.
        officials.Add(new JObject { ["officialType"] = "scorer", ["isSelected"] = true, ["firstName"] = "Rasa", ["lastName"] = "Jonaitė" });
        await game.GameHub.InvokeAsync("UpdateGameDetails", Metadata, game.FixtureId,
            new JObject { ["gameDetails"] = setup["gameDetails"], ["ruleset"] = setup["ruleset"], ["officials"] = officials });
        Assert.Contains(await officialsUpdated.Task.WaitAsync(TimeSpan.FromSeconds(10)), o => (string)o["lastName"] == "Jonaitė");

        // Coin toss and line-ups, then play with a substitution, a time-out and a sanction on the way.
        await game.CoinTossAndLineups();
        for (var i = 0; i < 10; i++) await game.Point("teamOne");
        await game.Send("StartSubstitution");
        var substitution = (Guid)(await game.Last("substitution"))["id"];
        // The item argument is null because the substitution has no item yet; the item id is read
        // from the broadcast once the program has added one.
        await game.Send("SetSubstitutedOutPlayer", substitution, "teamOne", null, game.Player("teamOne", 1));
        var item = (Guid)(await game.Last("substitution", s => s["substitutions"].Any()))["substitutions"][0]["id"];
        var playerIn = game.Player("teamOne", 6);
        await game.Send("SetSubstitutedInPlayer", substitution, "teamOne", item, playerIn);
        await game.Send("ConfirmAction", substitution);
        // Player index 1 started at position 2, so the player coming in must take position 2.
        var onCourt = (await game.Last("substitution", s => (bool)s["isWorkflowFinished"]))["courtState"]["teamOneState"]["playersOnCourt"];
        Assert.Contains(onCourt, p => (long)p["playerId"] == playerIn && (int)p["position"] == 2);

        // The time-out exists only to be deleted later, after the sanction has been added.
        await game.Send("AddTimeout", 1, new { teamId = "teamTwo", type = "team", subtype = "start", duration = 30, count = 1 });
        var timeout = (Guid)(await game.Last("timeout"))["id"];
        await game.Send("StartSanction", "teamTwo", "warning");
        var sanction = (Guid)(await game.Last("sanction"))["id"];
        await game.Send("SetSanctionReceiver", sanction, "player", game.Player("teamTwo", 1));
        await game.Send("ConfirmAction", sanction);
        Assert.Equal(game.Player("teamTwo", 1), (long)(await game.Last("sanction", s => s["sanctionedPlayerId"].Type != JTokenType.Null))["sanctionedPlayerId"]);
        // Cancelling removes the time-out, which must then arrive as an OnGameActionDeleted
        // broadcast.
        await game.Send("CancelAndDeleteAction", timeout);
        Assert.True(await game.WasDeleted(timeout));

        // Team one reaches 25 (10 before the substitution plus these 15) and team two reaches 1,
        // which the scoreboard must show before the set is ended.
        for (var i = 0; i < 15; i++) await game.Point("teamOne");
        await game.Point("teamTwo");
        await game.ScoreboardWhere(s => (int)s["currentTeamOneScore"] == 25 && (int)s["currentTeamTwoScore"] == 1);
        // Ending the set and confirming it must move the scoreboard to set 2, with exactly one
        // ended set, won 25 to 1 by team one.
        await game.Send("EndGamesetOrMatch", "teamOne", "gameset", "regularEnd");
        await game.Send("ConfirmGamesetEnd");
        var scoreboard = await game.ScoreboardWhere(s => (int)s["currentGamesetNumber"] == 2);
        var ended = Assert.Single((JArray)scoreboard["endedGamesets"]);
        Assert.Equal((1, 25, 1, "teamOne"), ((int)ended["gamesetNumber"], (int)ended["teamOneScore"], (int)ended["teamTwoScore"], (string)ended["winnerTeamId"]));

        // The stored game is listed, and its scoresheet comes back as a PDF.
        await using var existing = await host.Program.ConnectAsync("ExistingGamesHub");
        // A separate connection lists the stored games, and this game's fixture must be among
        // them.
        var games = await existing.InvokeAsync<JArray>("GetGames", Metadata);
        Assert.Contains(games, g => (string)g["fixtureId"] == game.FixtureId);

        await using var reporting = await host.Program.ConnectAsync("ReportingHub");
        var report = new TaskCompletionSource<JObject>();
        // The handler is registered before the report is requested, so the result cannot arrive
        // unhandled.
        reporting.On<string, JObject>("OnReportGenerated", (_, r) => report.TrySetResult(r));
        await reporting.InvokeAsync("GenerateScoresheetReport", Metadata, game.FixtureId);
        // The report arrives as base64 and may take up to 60 seconds; a PDF file starts with the
        // ASCII bytes %PDF.
        var pdf = Convert.FromBase64String((string)(await report.Task.WaitAsync(TimeSpan.FromSeconds(60)))["data"]);
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
    }

    [Fact]
    public async Task The_last_sanction_is_cancelled_with_the_earlier_ones_linked_to_it_and_the_game_reads_back_without_them()
    {
        await using var game = await Game.Open(host.Program);
        await game.CoinTossAndLineups();
        await game.Send("StartSanction", "teamOne", "warning");
        // This warning, given before any point, is the one sanction that must survive.
        var kept = (Guid)(await game.Last("sanction"))["id"];
        // Once the set is finished by score, a sanction that follows a sanction is linked to it.
        for (var i = 0; i < 25; i++) await game.Point("teamTwo");
        await game.Send("StartSanction", "teamOne", "warning");
        // The three sanctions share one type, so each new id is found by excluding the ids already
        // taken.
        var first = (Guid)(await game.Last("sanction", s => (Guid)s["id"] != kept))["id"];
        await game.Send("StartSanction", "teamTwo", "warning");
        var last = (Guid)(await game.Last("sanction", s => (Guid)s["id"] != kept && (Guid)s["id"] != first))["id"];

        // Cancelling the last sanction must also delete the earlier one linked to it, but not the
        // warning given before the set was finished.
        await game.Send("CancelAndDeleteLastSanctions", last);

        var reopened = new TaskCompletionSource<JObject>();
        // A new handler is needed because the one from Open has already completed its task; its
        // TrySetResult call now does nothing.
        game.GameHub.On<Guid, JObject>("OnGameOpened", (_, g) => reopened.TrySetResult(g));
        // After closing and reopening, the action log checked below comes from the reopened game,
        // not from the broadcasts the Game helper recorded.
        await game.GameHub.InvokeAsync("CloseGame", Metadata, game.FixtureId);
        await game.GameHub.InvokeAsync("OpenExistingGameWithFixtureId", Metadata, game.FixtureId);
        var actionLog = (await reopened.Task.WaitAsync(TimeSpan.FromSeconds(30)))["actionLog"];
        Assert.Equal([kept], actionLog.Where(a => (string)a["type"] == "sanction").Select(a => (Guid)a["id"]));
    }

    [Fact]
    public async Task A_player_cannot_be_substituted_in_before_the_player_going_out_is_set()
    {
        await using var game = await Game.Open(host.Program);
        await game.CoinTossAndLineups();
        await game.Send("StartSubstitution");
        var substitution = (Guid)(await game.Last("substitution"))["id"];

        // A random item id is passed because no out player, and so no item, exists yet. The
        // program must reject the call, and the error reaches the client as a HubException.
        var error = await Assert.ThrowsAsync<HubException>(() => game.Send("SetSubstitutedInPlayer", substitution, "teamOne", Guid.NewGuid(), game.Player("teamOne", 6)));
        Assert.Contains("Player to substitute out not set", error.Message);
    }
}
