/*
 * Declares asynchronous callbacks for game setup and state changes, and each returns a Task.
 * OnGameOpened takes a correlation id and the whole Game. Every other method also takes a fixture
 * id string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Games
{
    public interface IGameHubClient
    {
        Task OnGameOpened(Guid correlationId, Game game);

        Task OnGameDetailsUpdated(Guid correlationId, string fixtureId, GameDetails gameDetails);

        Task OnRulesetUpdated(Guid correlationId, string fixtureId, Ruleset ruleset);

        /// <summary>
        /// Both teams arrive together in one call, team one first and then team two.
        /// </summary>
        Task OnTeamDetailsUpdated(Guid correlationId, string fixtureId, Team teamOne, Team teamTwo);

        Task OnPlayersDetailsUpdated(Guid correlationId, string fixtureId, Player[] playersOne, Player[] playersTwo);

        Task OnOfficialsUpdated(Guid correlationId, string fixtureId, List<Official> officials);

        Task OnGameStateChanged(Guid correlationId, string fixtureId, GameState gameState);

        /// <summary>
        /// Both player arrays are nullable, so either team's list may be absent.
        /// OnPlayersDetailsUpdated takes non-nullable arrays.
        /// </summary>
        Task OnPrematchPlayersUpdated(Guid correlationId, string fixtureId, Player[]? teamOnePlayers, Player[]? teamTwoPlayers);
    }
}
