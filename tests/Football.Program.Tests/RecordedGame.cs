/*
 * Drives one training game through GameHub and keeps its last snapshot. Hub calls return before
 * the game aggregator has applied them, so each step that needs a new action's id polls OpenGame
 * through Container until the container appears. The steps must run in the order written: the
 * setup and kick-off calls come before any game action, and each allocation uses the id from the
 * action added just before it. The chosen players are picked by index from the setup returned on
 * creation.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json.Linq;

namespace Football.Program.Tests;

/// <summary>
/// A training game recorded through GameHub as a statistician records one: set-up confirmed,
/// players on the pitch, kick-off, a goal, a shot with its player and outcome, a yellow card and a
/// substitution; the shot is then edited and a second shot removed.
/// </summary>
public sealed class RecordedGame
{
    public string Id { get; private init; } = "";

    /// <summary>
    /// Replaced by each OpenGame poll, so once RecordAsync returns it holds the snapshot taken
    /// last.
    /// </summary>
    public JObject Game { get; private set; } = new();

    /// <summary>Outfield players of the training game's teams: (id, shirt number).</summary>
    public (int Id, string Number) Scorer, SubbedOff, SubbedOn, Shooter, EditedShooter, Booked;

    public static async Task<RecordedGame> RecordAsync(ProgramHost host)
    {
        await using var hub = await host.ConnectAsync("GameHub");
        var created = await hub.InvokeAsync<JObject>("CreateNewTrainingGame", ProgramHost.Request());
        // The game id is read from the creation result, and every later Send carries it.
        var game = new RecordedGame { Id = (string)created["descriptor"]!["id"]! };
        (int, string)[] Players(string team, bool starters) => created["setup"]![team]!
            .Where(p => (bool)p["isStarter"]! == starters && (bool)p["isActive"]! && (string)p["position"]! != "GoalKeeper")
            .Select(p => ((int)p["id"]!, (string)p["playingNumber"]!)).ToArray();
        (game.Scorer, game.SubbedOff) = (Players("team1Players", true)[0], Players("team1Players", true)[1]);
        // Players returns active non-goalkeepers with the given starter flag, in setup order, so
        // team one needs two such starters and a substitute, and team two three starters, or the
        // indexing throws.
        game.SubbedOn = Players("team1Players", false)[0];
        (game.Shooter, game.EditedShooter, game.Booked) = (Players("team2Players", true)[0], Players("team2Players", true)[1], Players("team2Players", true)[2]);

        // Every hub call gets new request metadata and the game id ahead of its own arguments.
        Task Send(string method, params object[] args) =>
            hub.InvokeCoreAsync(method, [ProgramHost.Request(), game.Id, .. args]);

        // Actions are applied by the game aggregator after the call returns: wait for the container.
        async Task<JObject> Container(string type, int count)
        {
            // Polls at most 101 times, 50 ms apart, for at least count containers of the type and
            // returns the count-th one. If they are still missing after the last attempt,
            // found[count - 1] throws.
            for (var attempt = 0; ; attempt++)
            {
                game.Game = await hub.InvokeAsync<JObject>("OpenGame", ProgramHost.Request(), game.Id);
                var found = game.Game["actionContainers"]!.Where(c => (string)c["type"]! == type).ToArray();
                if (found.Length >= count || attempt == 100)
                {
                    return (JObject)found[count - 1];
                }
                await Task.Delay(50);
            }
        }

        // Setup confirmation, players on pitch, kick-off team and direction and the preparation
        // flag all come before KickOffGame.
        await Send("ConfirmGameSetup", false);
        await Send("DeclarePlayersOnPitch");
        await Send("ChooseTeamForKickOff", "Team1");
        await Send("UpdateKickOffTeamAttackDirection", "ToRight");
        await Send("PreparedForKickOff", true);
        await Send("KickOffGame");

        await Send("AddGoal", 60000, "Team1");
        // The goal's masterActionId is read from its container once the aggregator has added it,
        // then used to name the scorer.
        await Send("AllocateGoalToPlayer", (int)(await Container("Goal", 1))["masterActionId"]!, "Team1", game.Scorer.Id);

        await Send("AddShot", 120000, "Team2");
        var shot = (int)(await Container("Shot", 1))["masterActionId"]!;
        await Send("AllocateShotToPlayer", shot, game.Shooter.Id);
        await Send("AssignShotOutcome", shot, "OnTarget");

        await Send("AwardYellowCard", 180000, "Team2");
        await Send("AllocateCardToTeamMember", (int)(await Container("Booking", 1))["masterActionId"]!, game.Booked.Id);

        await Send("RecordSubstitution", 240000, "Team1", game.SubbedOff.Id, true);
        await Send("SetPlayerInSubstitution", (int)(await Container("Substitution", 1))["masterActionId"]!, game.SubbedOn.Id, false);

        // The shot is fetched again so the edit starts from the shooter and outcome set above;
        // only playerId and pitchLocation are changed before the whole container is sent back.
        var edited = await Container("Shot", 1);
        edited["shot"]!["playerId"] = game.EditedShooter.Id;
        edited["shot"]!["pitchLocation"] = new JObject { ["x"] = 80, ["y"] = 40 };
        await Send("EditShot", edited, false);

        await Send("AddShot", 300000, "Team2");
        // With two shots present, the second container is the new one, and that is the one
        // deleted.
        await Send("DeleteGameAction", (int)(await Container("Shot", 2))["masterActionId"]!);

        // Waits up to 100 refreshes for exactly one shot to remain with the edited shooter on it.
        // The game is returned even if that state is never reached.
        for (var attempt = 0; attempt < 100 && (game.Game["actionContainers"]!.Count(c => (string)c["type"]! == "Shot") != 1
            || (int?)game.Game["actionContainers"]!.First(c => (string)c["type"]! == "Shot")["shot"]!["playerId"] != game.EditedShooter.Id); attempt++)
        {
            await Task.Delay(50);
            game.Game = await hub.InvokeAsync<JObject>("OpenGame", ProgramHost.Request(), game.Id);
        }
        return game;
    }
}
