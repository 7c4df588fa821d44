/*
 * Task-returning callbacks on the client side of game setup: a refreshed setup, the prematch
 * player lists of both teams, and prematch test results. Correlation IDs arrive here as strings.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using PlayerViewModel = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.PlayerViewModel;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

public interface IGameSetupHubClient
{
    Task OnGameSetupRefreshed(string correlationId, GameSetupViewModel gameSetup);

    Task OnPrematchPlayersUpdated(string correlationId, string fixtureId, PlayerViewModel[] team1Players, PlayerViewModel[] team2Players);

    Task OnPreMatchTestsUpdated(string fixtureId, Test[] tests);
}
