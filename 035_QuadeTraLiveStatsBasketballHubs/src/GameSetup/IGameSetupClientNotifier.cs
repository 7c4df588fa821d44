/*
 * Server-side contract for announcing game setup changes for a fixture. Both methods return void
 * and take the correlation ID as a Guid, while IGameSetupHubClient receives it as a string.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using PlayerViewModel = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.PlayerViewModel;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

public interface IGameSetupClientNotifier
{
    void NotifyPrematchPlayersUpdated(string fixtureId, PlayerViewModel[] team1Players, PlayerViewModel[] team2Players, Guid correlationId);

    void NotifyGameSetupRefreshed(string fixtureId, GameSetupViewModel gameSetup, Guid correlationId);
}
