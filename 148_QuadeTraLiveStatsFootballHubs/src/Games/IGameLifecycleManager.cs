/*
 * Declares creating, opening, closing and deleting games by fixture id, lookup of opened games,
 * and command dispatch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.Licensing.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public interface IGameLifecycleManager
    {
        Game CreateNewGame();

        Game CreateNewTrainingGame();

        Game CreateNewTrainingGame(string fixtureId);

        Game CreateNewOfficialAltavanTrainingGame();

        Game OpenExistingGame(string fixtureId);

        void CreateLeagueGame(LeagueGame leagueGame);

        void CloseGame(string fixtureId);

        void DeleteGame(string fixtureId);

        List<string> GetOpenedGamesFixtureIds();

        Game GetGame(string fixtureId);

        Task SendCommand(Command cmd);

        /// <summary>
        /// The new() constraint lets the implementation create the TCommand itself, and the
        /// optional initializer can fill its fields before it is sent.
        /// </summary>
        Task SendCommand<TCommand>(string fixtureId, RequestMetadata requestMetadata, Action<TCommand> commandInitializer = null)
            where TCommand : FootballCommandBase, new();
    }
}
