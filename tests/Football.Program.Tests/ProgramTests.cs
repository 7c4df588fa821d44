/*
 * Drives the desktop program's SignalR hubs from a client connection opened by ProgramHost and
 * checks what comes back: the shared recorded game, the box-score report, the game list, the
 * in-venue feed, deletion and refusals. Hub calls return before the game aggregator has applied
 * their events. Tests that read a game therefore poll OpenGame through Container until a predicate
 * holds. Tests on a fresh game first run the fixed kick-off sequence in KickOff. Every hub call
 * passes ProgramHost.Request() first and, for game calls, the game id next; the local Send helpers
 * prepend both. The last two tests use domain types directly, with no hub.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Hubs;
using QuadeTra.LiveStats.Football.Hubs.Games;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using Xunit;

namespace Football.Program.Tests;

/// <summary>
/// The football desktop program's jobs, each through its hubs as a client reaches them.
/// The game is recorded once and shared by the tests that read it.
/// </summary>
public class ProgramTests(ProgramHost host) : IClassFixture<ProgramHost>
{
    /// <summary>
    /// Tests that need the recording await this task, so RecordAsync has completed before they open
    /// their own hub connections or read the game.
    /// </summary>
    private Task<RecordedGame> Recorded => host.Once(() => RecordedGame.RecordAsync(host));

    [Fact]
    public async Task GameHub_records_a_training_game_with_its_actions()
    {
        var recorded = await Recorded;
        var game = recorded.Game;
        // Single requires exactly one container of the given type in the recorded game; a second
        // Goal or Shot container would make these lookups throw rather than pick one.
        JToken Of(string type) => game["actionContainers"]!.Single(c => (string)c["type"]! == type);

        Assert.Equal("InProgress", (string)game["status"]!["state"]!);
        // The goal is credited to the recorded scorer, and the score reads 1–0 for team 1.
        Assert.Equal((recorded.Scorer.Id, 1, 0), ((int)Of("Goal")["goal"]!["scorerPlayerId"]!, (int)Of("Goal")["score"]!["team1Score"]!, (int)Of("Goal")["score"]!["team2Score"]!));
        // The shot's player must be EditedShooter, so this shows that the edit made during
        // recording replaced the original shooter.
        Assert.Equal((recorded.EditedShooter.Id, "OnTarget"), ((int)Of("Shot")["shot"]!["playerId"]!, (string)Of("Shot")["shot"]!["outcome"]!));
        Assert.Equal((recorded.Booked.Id, "Yellow"), ((int)Of("Booking")["booking"]!["teamMemberId"]!, (string)Of("Booking")["booking"]!["cardType"]!));
        // Both sides of the substitution are checked, and so is the confirmation flag.
        Assert.Equal((recorded.SubbedOff.Id, recorded.SubbedOn.Id, true), ((int)Of("Substitution")["substitution"]!["outPlayerId"]!, (int)Of("Substitution")["substitution"]!["inPlayerId"]!, (bool)Of("Substitution")["substitution"]!["isConfirmed"]!));
    }

    [Fact]
    public async Task ReportingHub_makes_the_box_score_of_the_recorded_actions_into_a_pdf()
    {
        var game = await Recorded;
        await using var hub = await host.ConnectAsync("ReportingHub");
        // The handler is registered before GenerateBoxScoreReport is invoked, so a report pushed
        // straight back is not missed; TrySetResult ignores any later callbacks instead of
        // throwing.
        var generated = new TaskCompletionSource<JObject>();
        hub.On<string, JObject>("OnReportGenerated", (_, report) => generated.TrySetResult(report));

        await hub.InvokeAsync("GenerateBoxScoreReport", ProgramHost.Request(), game.Id, 600000);
        // The wait is bounded at 60 seconds so a report that never arrives fails the test. The
        // data field is then read as the PDF bytes.
        var pdf = (byte[])(await generated.Task.WaitAsync(TimeSpan.FromSeconds(60)))["data"]!;
        // Each tag becomes a space and whitespace runs collapse to one space, so
        // "<td>4</td><td>1</td>" reads " 4 1 " and table rows can be matched as plain
        // space-separated figures.
        var box = Regex.Replace(Regex.Replace(host.ReportBodies.Last(), "<[^>]+>", " "), @"\s+", " ");
        // Builds a regex for one player's row: shirt number, the fixed test names, an upper-case
        // code, then the figures. The surrounding spaces stop "10 1 1 1 0" from matching inside a
        // longer run of numbers. Only the Number part of the tuple is used.
        string Row((int, string Number) player, string figures) => $" {player.Number} FirstName LastName [A-Z]+ {figures} ";

        // Every PDF starts with the ASCII bytes "%PDF", so this checks that the payload is a PDF
        // without parsing it.
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
        Assert.Contains("Away Team 0, Home Team 1", box);
        Assert.Contains("Shots by period Team 1 Total Away Team 1 1 Home Team 1 1", box);
        Assert.Matches(Row(game.Scorer, "10 1 1 1 0"), box);
        Assert.Matches(Row(game.EditedShooter, "10 1 1 0 0"), box);
        Assert.Matches(Row(game.Booked, "10 0 0 0 0 0 0 1 0"), box);
        // For the substitution pair, only the single figure after the position code is checked.
        Assert.Matches(Row(game.SubbedOff, "4"), box);
        Assert.Matches(Row(game.SubbedOn, "6"), box);
        // The yellow card to the booked away player appears in the event list at 03:00.
        Assert.Contains($"YC - Away #{game.Booked.Number} 03:00", box);
    }

    [Fact]
    public async Task ExistingGamesHub_lists_the_recorded_game()
    {
        var game = await Recorded;
        await using var hub = await host.ConnectAsync("ExistingGamesHub");

        var games = await hub.InvokeAsync<JArray>("GetGames", ProgramHost.Request());

        // The match is on the serialized entry, so the id may appear in any field of a listed
        // game.
        Assert.Contains(games, g => g.ToString().Contains(game.Id));
    }

    [Fact]
    public async Task InVenueFeedHub_starts_and_stops_the_feed_on_its_port()
    {
        // The result is not used; awaiting it only makes sure the recording has finished before
        // the feed starts.
        await Recorded;
        await using var hub = await host.ConnectAsync("InVenueFeedHub");

        await hub.InvokeAsync("StartInVenueFeed", ProgramHost.Request(), host.FeedPort);
        // The listener starts in the background after the call returns.
        for (var attempt = 0; ; attempt++)
        {
            // A new client is created and disposed on each attempt, because a TcpClient whose
            // connect failed is not reused.
            using var screen = new TcpClient();
            try
            {
                await screen.ConnectAsync(IPAddress.Loopback, host.FeedPort);
                break;
            }
            catch (SocketException) when (attempt < 50)
            {
                // Attempts 0 to 49 are retried 100 ms apart. The exception filter lets the failure
                // from attempt 50 escape, so the test fails after about five seconds if the port
                // never opens.
                await Task.Delay(100);
            }
        }
        await hub.InvokeAsync("StopInVenueFeed", ProgramHost.Request());

        // Once the feed has stopped, nothing listens on the port, so the connection is refused.
        await Assert.ThrowsAsync<SocketException>(() => new TcpClient().ConnectAsync(IPAddress.Loopback, host.FeedPort));
    }

    [Fact]
    public async Task GameHub_records_a_corner_with_its_pitch_corner_and_a_booking_reason_and_refuses_injury_time()
    {
        await using var hub = await host.ConnectAsync("GameHub");
        // A new training game keeps this test apart from the shared recording; its id is read from
        // the descriptor of the created game.
        var id = (string)(await hub.InvokeAsync<JObject>("CreateNewTrainingGame", ProgramHost.Request()))["descriptor"]!["id"]!;
        // Prepends the request and game id to the given arguments and calls the hub method by
        // name; awaiting it waits only for the call, not for the aggregator.
        Task Send(string method, params object[] args) => hub.InvokeCoreAsync(method, [ProgramHost.Request(), id, .. args]);
        // The action object sits under the lower-cased type name, for example "Corner" → "corner".
        // The predicate only accepts a container once that object exists and satisfies done.
        async Task<JToken> Action(string type, Func<JToken, bool> done) =>
            (await Container(hub, id, type, c => c[type.ToLowerInvariant()] is { } action && done(action)))?[type.ToLowerInvariant()]!;

        await KickOff(Send);
        await Send("AddCorner", 60000, "Team1");
        // The corner's own id (not the container's) gets the pitch corner at x 100, y 0.
        await Send("AssignPitchCorner", (int)(await Action("Corner", _ => true))["id"]!, new { x = 100, y = 0 });
        await Send("AwardYellowCard", 120000, "Team2");
        await Send("AssignBookingReason", (int)(await Action("Booking", _ => true))["id"]!, "Unsporting");

        // The ALTAVAN rules keep no injury time: the league's validation refuses it.
        var refused = await Assert.ThrowsAsync<HubException>(() => Send("AddInjuryTime", 90000, 120000));
        // The waits use predicates on the assigned values, because a container found as soon as it
        // exists may not yet show the later assignment.
        var corner = await Action("Corner", c => c["pitchLocation"]!.HasValues);
        var booking = await Action("Booking", b => b["reason"]!.Type != JTokenType.Null);
        Assert.Equal(("Team1", 100, 0), ((string)corner["teamId"]!, (int)corner["pitchLocation"]!["x"]!, (int)corner["pitchLocation"]!["y"]!));
        Assert.Equal(("Yellow", "Unsporting"), ((string)booking["cardType"]!, (string)booking["reason"]!));
        // The refusal's text reaches the client through the HubException message.
        Assert.Contains("Cannot add injury time", refused.Message);
    }

    [Fact]
    public async Task GameHub_counts_a_goal_overturned_by_VAR_again_once_the_VAR_is_reassigned_to_a_booking()
    {
        await using var hub = await host.ConnectAsync("GameHub");
        var id = (string)(await hub.InvokeAsync<JObject>("CreateNewTrainingGame", ProgramHost.Request()))["descriptor"]!["id"]!;
        Task Send(string method, params object[] args) => hub.InvokeCoreAsync(method, [ProgramHost.Request(), id, .. args]);
        // Shadows the static Container with the hub and game id filled in.
        Task<JToken> Container(string type, Func<JToken, bool> done) => ProgramTests.Container(hub, id, type, done);

        await KickOff(Send);
        await Send("AddGoal", 60000, "Team1");
        await Send("AwardYellowCard", 120000, "Team2");
        await Send("AddVar", 180000);
        // VAR assignments use each container's masterActionId, not the id of the inner action.
        var (goal, booking, var) = ((int)(await Container("Goal", _ => true))["masterActionId"]!,
            (int)(await Container("Booking", _ => true))["masterActionId"]!, (int)(await Container("Var", _ => true))["masterActionId"]!);
        await Send("AssignVarToAction", var, goal);
        await Send("AssignVideoAssistantRefereeOutcome", var, "ActionOverturned");
        // The game is read while the aggregator applies events: wait for the score as well as the link.
        var overturned = await Container("Goal", c => (string)c["goal"]!["var"]?["outcome"] == "ActionOverturned" && (int)c["score"]!["team1Score"]! == 0);
        await Send("AssignVarToAction", var, booking);
        // The VAR link may be missing or an explicit JSON null once it moves to the booking. The
        // pattern accepts both, and the score must be back to 1.
        var counted = await Container("Goal", c => c["goal"]!["var"]?.Type is null or JTokenType.Null && (int)c["score"]!["team1Score"]! == 1);

        Assert.Equal(0, (int)overturned["score"]!["team1Score"]!);
        // A missing var field is normalized to Null here, so either form of "no link" passes.
        Assert.Equal((JTokenType.Null, 1), (counted["goal"]!["var"]?.Type ?? JTokenType.Null, (int)counted["score"]!["team1Score"]!));
    }

    [Fact]
    public async Task ApplicationSupportHub_describes_the_program_and_GameLifecycleHub_deletes_a_game()
    {
        await using var support = await host.ConnectAsync("ApplicationSupportHub");
        await using var games = await host.ConnectAsync("GameHub");
        await using var lifecycle = await host.ConnectAsync("GameLifecycleHub");
        await using var existing = await host.ConnectAsync("ExistingGamesHub");

        var information = await support.InvokeAsync<JObject>("GetApplicationInformation", ProgramHost.Request());
        var id = (string)(await games.InvokeAsync<JObject>("CreateNewTrainingGame", ProgramHost.Request()))["descriptor"]!["id"]!;
        // Only the id links the created game, the delete call and the two checks that follow.
        await lifecycle.InvokeAsync("DeleteGame", ProgramHost.Request(), id);

        // The program reports injury time as disabled in its fixture configuration.
        Assert.Equal(("LiveStats Football", "Test", false), ((string)information["name"]!, (string)information["environmentType"]!,
            (bool)information["fixtureConfiguration"]!["isInjuryTimeEnabled"]!));
        Assert.DoesNotContain(await existing.InvokeAsync<JArray>("GetGames", ProgramHost.Request()), g => g.ToString().Contains(id));
        // Once the game has been deleted, opening it by id is refused like an unknown game.
        await Assert.ThrowsAsync<HubException>(() => games.InvokeAsync<JObject>("OpenGame", ProgramHost.Request(), id));
    }

    [Fact]
    public async Task Opening_a_game_that_does_not_exist_is_refused_with_a_message()
    {
        await using var hub = await host.ConnectAsync("GameHub");

        var error = await Assert.ThrowsAsync<HubException>(() => hub.InvokeAsync<JObject>("OpenGame", ProgramHost.Request(), "no-such-game"));

        Assert.Contains("Couldn't open the game", error.Message);
    }

    [Fact]
    public void GameHubBroadcaster_takes_the_next_event_after_refusing_one_without_metadata()
    {
        // The null dependencies are never touched, because only CreateEventContext is exercised.
        var broadcaster = new GameHubBroadcaster(null!, null!);

        // An event whose Metadata is unset throws. The next call checks that this failure does not
        // stop the broadcaster from creating and disposing a context for an event that has
        // metadata.
        Assert.Throws<NullReferenceException>(() => broadcaster.CreateEventContext(new StatisticiansUpdatedEvent { FixtureId = "f" }, false));
        broadcaster.CreateEventContext(new StatisticiansUpdatedEvent { FixtureId = "f", Metadata = new EventMetadata() }, false).Dispose();
    }

    [Fact]
    public void Players_of_both_teams_and_a_staff_member_with_one_id_are_different_team_members()
    {
        // Three refs share id 7 but differ in team or in player-versus-staff, and the set keeps
        // all three, so equality and hashing take all of these into account.
        var members = new HashSet<TeamMemberRef> { TeamMemberRef.Player(7, TeamId.TeamOne), TeamMemberRef.Player(7, TeamId.TeamTwo), TeamMemberRef.Staff(7, TeamId.TeamOne) };

        Assert.Equal(3, members.Count);
    }

    private static async Task KickOff(Func<string, object[], Task> send)
    {
        // The setup steps run in this order, each awaited before the next is sent; the arrays are
        // the arguments after request and id.
        foreach (var (method, args) in new (string, object[])[] { ("ConfirmGameSetup", [false]), ("DeclarePlayersOnPitch", []),
            ("ChooseTeamForKickOff", ["Team1"]), ("UpdateKickOffTeamAttackDirection", ["ToRight"]), ("PreparedForKickOff", [true]), ("KickOffGame", []) })
        {
            await send(method, args);
        }
    }

    // Actions are applied by the game aggregator after the call returns: wait for the container.
    private static async Task<JToken> Container(HubConnection hub, string id, string type, Func<JToken, bool> done)
    {
        // Up to 101 reads of the game, 50 ms apart, which is about five seconds in all.
        for (var attempt = 0; ; attempt++)
        {
            // The whole game is fetched again each time, because the aggregator may still be
            // applying earlier calls.
            var game = await hub.InvokeAsync<JObject>("OpenGame", ProgramHost.Request(), id);
            // FirstOrDefault takes the first container of the type; the callers create at most one
            // of each.
            var container = game["actionContainers"]!.FirstOrDefault(c => (string)c["type"]! == type);
            // && binds tighter than ||. On the last attempt the container is returned even if it
            // is null or done is false, so the caller's assertion fails instead of the loop
            // running forever.
            if (container != null && done(container) || attempt == 100)
            {
                return container!;
            }
            await Task.Delay(50);
        }
    }
}
