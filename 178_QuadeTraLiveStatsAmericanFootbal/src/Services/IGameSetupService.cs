/*
 * Reads a fixture's game setup: its overall value, game details, ruleset, officials, and per-team
 * details, staff, players and suggested players, plus whether setup and the game are finished.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.GameSetups;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IGameSetupService
    {
        GameSetupValue GetGameSetupValue(string fixtureId);
        GameDetails GetGameDetails(string fixtureId);
        Ruleset GetRuleset(string fixtureId);
        Official[] GetOfficials(string fixtureId);
        TeamDetails GetTeamDetails(string fixtureId, TeamId teamId);
        TeamStaffMember[] GetTeamStaff(string fixtureId, TeamId teamId);
        Player[] GetTeamPlayers(string fixtureId, TeamId teamId);
        PlayerSuggestions GetTeamSuggestedPlayers(string fixtureId, TeamId teamId);
        bool IsGameSetupFinished(string fixtureId);
        bool IsGameFinished(string fixtureId);
        /// <summary>
        /// Looks up one player by id within the fixture, returning a bool alongside the out player.
        /// </summary>
        bool TryGetPlayer(string fixtureId, long playerId, out Player player);
    }
}
