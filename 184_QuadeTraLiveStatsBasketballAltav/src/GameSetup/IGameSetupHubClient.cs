/*
 * Declares callbacks pushed to clients when a game setup is refreshed or a fixture's pre-match
 * tests change.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    public interface IGameSetupHubClient
    {
        void OnGameSetupRefreshed(string correlationId, GameSetupViewModel gameSetup);

        void OnPreMatchTestsUpdated(string fixtureId, Test[] tests);
    }
}
