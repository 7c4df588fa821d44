using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Exceptions;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Games
{
    /// <summary>
    /// This class contains all the methods which can be called from FE side on our current game hub.
    /// </summary>
    public class GameHub : Hub<IGameHubClient>
    {
        private readonly ILogger<GameHub> _logger;
        private readonly IGameLifecycleManager _gameLifecycleManager;
        private readonly ILocalGameRepository _localGameRepository;
        private readonly IGameChangesNotifier _gameChangesNotifier;

        public GameHub(
            ILogger<GameHub> logger,
            IGameLifecycleManager gameLifecycleManager,
            ILocalGameRepository localGameRepository,
            IGameChangesNotifier gameChangesNotifier)
        {
            _logger = logger;
            _gameLifecycleManager = gameLifecycleManager;
            _localGameRepository = localGameRepository;
            _gameChangesNotifier = gameChangesNotifier;
        }

        /// <summary>
        /// Drops null and empty entries and gives every kept person a non-null Id, so the
        /// translators never see a missing Id. A null input gives an empty array, not null, so
        /// callers can chain ToList or Select safely.
        /// </summary>
        private TPerson[] FilterEmptyAndInitializeIds<TPerson>(IEnumerable<TPerson> persons) where TPerson : Person
        {
            if (persons == null)
            {
                return Array.Empty<TPerson>();
            }

            var result = new List<TPerson>();
            foreach (var person in persons)
            {
                if (person == null || person.IsEmpty())
                {
                    continue;
                }

                // Only a null Id is replaced; an Id the client already sent is kept as is, so
                // existing people keep their identity across updates.
                if (person.Id == null)
                {
                    person.Id = Id.Empty();
                }

                result.Add(person);
            }

            return result.ToArray();
        }

        #region Game Lifecycle

        /// <summary>
        /// Creates a new game and returns the unique game identifier.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="discipline">The discipline for the game.</param>
        public async Task<string> CreateNewGame(
            RequestMetadata requestMetadata,
            VolleyballDiscipline discipline)
        {
            try
            {
                // The token is cancelled after the open-game timeout and the source is disposed
                // when the method returns, so the timeout covers only this one call.
                using var gameTimeout = new CancellationTokenSource(TimeoutConstants.OpenGameTimeout);
                // The "M-" prefix marks a match id, as "T-" marks training ids below; a fresh Guid
                // makes each id unique, for example "M-" followed by a 36-character Guid.
                var uniqueId = $"M-{Guid.NewGuid()}";

                return await _gameLifecycleManager.CreateNewGame(
                        requestMetadata.CorrelationId,
                        uniqueId,
                        discipline,
                        gameTimeout.Token);
            }
            catch (GameLifecycleException ex)
            {
                throw HubHelper.Failure(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to create new game setup.");
                throw HubHelper.Failure(UiResources.Couldn_t_create_new_game_setup);
            }
        }

        /// <summary>
        /// Opens an existing game by fixture id.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        public async Task OpenExistingGameWithFixtureId(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                // Rejects null, empty or whitespace ids before any work; the guard throws inside
                // the try, so a bad id reaches the client as the generic open-game failure.
                Guard.ArgumentNotEmptyOrWhiteSpace(fixtureId, nameof(fixtureId));

                using var gameTimeout = new CancellationTokenSource(TimeoutConstants.OpenGameTimeout);
                // The id is trimmed so that stray whitespace from the client doesn't cause a
                // lookup miss.
                await _gameLifecycleManager.OpenExistingGameWithFixtureId(
                    fixtureId.Trim(),
                    requestMetadata.CorrelationId,
                    gameTimeout.Token);
            }
            catch (GameLifecycleException ex)
            {
                throw HubHelper.Failure(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{fixtureId}] Failed to open game.", fixtureId);
                throw HubHelper.Failure(UiResources.Couldn_t_open_the_game, ex);
            }
        }

        /// <summary>
        /// Opens an existing game by stream key.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="streamKey">The game stream key.</param>
        public async Task OpenExistingGameWithStreamKey(RequestMetadata requestMetadata, string streamKey)
        {
            try
            {
                Guard.ArgumentNotEmptyOrWhiteSpace(streamKey, nameof(streamKey));

                using var gameTimeout = new CancellationTokenSource(TimeoutConstants.OpenGameTimeout);
                await _gameLifecycleManager.OpenExistingGameWithStreamKey(
                    streamKey.Trim(),
                    requestMetadata.CorrelationId,
                    gameTimeout.Token);
            }
            catch (GameLifecycleException ex)
            {
                throw HubHelper.Failure(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{streamKey}] Failed to open game.", streamKey);
                throw HubHelper.Failure(UiResources.Couldn_t_open_the_game, ex);
            }
        }

        /// <summary>
        /// Creates and opens a new training game with a generated unique id.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="discipline">The discipline for the game.</param>
        public async Task CreateNewTrainingGame(RequestMetadata requestMetadata, VolleyballDiscipline discipline)
        {
            try
            {
                using var gameTimeout = new CancellationTokenSource(TimeoutConstants.OpenGameTimeout);
                var uniqueId = $"T-{Guid.NewGuid()}";

                await _gameLifecycleManager.CreateNewTrainingGame(
                        uniqueId,
                        requestMetadata.CorrelationId,
                        discipline,
                        gameTimeout.Token);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to create and open new training game.");
                throw HubHelper.Failure(UiResources.Couldn_t_create_new_game_setup);
            }
        }

        [Obsolete("For MR reviewers: dose someone know if this is really used, did not find any reference in FE")]
        public async Task CreateTrainingGameFromMatchKey(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                using var gameTimeout = new CancellationTokenSource(TimeoutConstants.OpenGameTimeout);
                var uniqueId = $"T-{Guid.NewGuid()}";

                await _gameLifecycleManager.CreateTrainingGameFromMatchKey(
                        fixtureId,
                        uniqueId,
                        requestMetadata.CorrelationId,
                        gameTimeout.Token);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to create and open new training game from match key.");
                throw HubHelper.Failure(UiResources.Couldn_t_create_new_game_setup);
            }
        }

        /// <summary>
        /// Closes the currently open game.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        public void CloseGame(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                _gameLifecycleManager.CloseGame(fixtureId, requestMetadata.CorrelationId);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{fixtureId}] Error while closing game.", fixtureId);
                throw HubHelper.Failure(UiResources.Error_occured_when_closing_game);
            }
        }

        /// <summary>
        /// Deletes the previously created game.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        public void DeleteGame(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                _gameLifecycleManager.DeleteGame(fixtureId, requestMetadata.CorrelationId);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{fixtureId}] Failed to delete game.", fixtureId);
                throw HubHelper.Failure(UiResources.Couldn_t_delete_the_game_properly);
            }
        }

        #endregion Game Lifecycle

        #region SetupGame

        /// <summary>
        /// Updates the game details before the setup is confirmed.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        /// <param name="container">Container for game details properties.</param>
        public Task UpdateGameDetails(
            RequestMetadata requestMetadata,
            string fixtureId,
            GameDetailsContainer container)
        {
            return _gameLifecycleManager.SendCommand<UpdateGameDetailsCommand>(
                fixtureId, requestMetadata, (c) =>
                {
                    c.GameDetails = AutoTranslator.Translate<Domain.Shared.GameSetup.GameDetails>(container.GameDetails);
                    c.Ruleset = AutoTranslator.Translate<Domain.Shared.Common.Ruleset.Ruleset>(container.Ruleset);
                    // Officials are filtered before translation, so empty rows entered on the form
                    // never reach the domain command.
                    c.Officials = AutoTranslator.Translate<List<Domain.Shared.GameSetup.Official>>(
                        FilterEmptyAndInitializeIds(container.Officials).ToList());
                });
        }

        /// <summary>
        /// Updates the teams details before the setup is confirmed.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        /// <param name="teamOne">Details of team one.</param>
        /// <param name="teamTwo">Details of team two.</param>
        public Task UpdateTeamDetails(
            RequestMetadata requestMetadata, 
            string fixtureId,
            Team teamOne,
            Team teamTwo)
        {
            return _gameLifecycleManager.SendCommand<UpdateTeamDetailsCommand>(
                fixtureId, requestMetadata, (c) =>
                {
                    // The whole team is translated first and its Staff is then overwritten with
                    // the filtered list. Reversing these steps would let the full translation
                    // replace the filtered staff.
                    c.TeamOne = AutoTranslator.Translate<Domain.Shared.GameSetup.TeamDetails>(teamOne);
                    c.TeamTwo = AutoTranslator.Translate<Domain.Shared.GameSetup.TeamDetails>(teamTwo);

                    // teamOne and teamTwo are dereferenced here, so a null team makes the command
                    // setup throw.
                    c.TeamOne.Staff =
                        AutoTranslator.Translate<List<Domain.Shared.GameSetup.Staff>>(FilterEmptyAndInitializeIds(teamOne.Staff).ToList());
                    c.TeamTwo.Staff =
                        AutoTranslator.Translate<List<Domain.Shared.GameSetup.Staff>>(FilterEmptyAndInitializeIds(teamTwo.Staff).ToList());
                });
        }

        /// <summary>
        /// Updates the players of both teams before the setup is confirmed.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        /// <param name="teamOnePlayers">Players of team one.</param>
        /// <param name="teamTwoPlayers">Players of team two.</param>
        public Task UpdatePlayerDetails(
            RequestMetadata requestMetadata,
            string fixtureId,
            List<Player> teamOnePlayers,
            List<Player> teamTwoPlayers)
        {
            // Players are filtered and translated before the command is built, so the lambda only
            // assigns arrays that are already finished.
            var filteredTeamOnePlayers = FilterEmptyAndInitializeIds(teamOnePlayers)
                .Select(AutoTranslator.Translate<Domain.Shared.GameSetup.Player>).ToArray();

            var filteredTeamTwoPlayers = FilterEmptyAndInitializeIds(teamTwoPlayers)
                .Select(AutoTranslator.Translate<Domain.Shared.GameSetup.Player>).ToArray();

            return _gameLifecycleManager.SendCommand<UpdateTeamPlayersCommand>(
                fixtureId, requestMetadata, (c) =>
                {
                    c.TeamOnePlayers = filteredTeamOnePlayers;
                    c.TeamTwoPlayers = filteredTeamTwoPlayers;
                });
        }

        /// <summary>
        /// Confirm game setup.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        public Task ConfirmGameSetup(RequestMetadata requestMetadata, string fixtureId)
        {
            // A null configure action is passed because confirming setup carries no payload.
            return _gameLifecycleManager.SendCommand<ConfirmGameSetupCommand>(
                fixtureId, requestMetadata, null);
        }

        /// <summary>
        /// Refreshes a prematch players.
        /// </summary>
        /// <param name="requestMetadata">Hub request metadata used for correlation.</param>
        /// <param name="fixtureId">The game fixture id.</param>
        public async Task RefreshPrematchPlayers(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                // Uses the short prematch timeout of 10 seconds instead of the 5-minute open-game
                // timeout.
                using var gameTimeout = new CancellationTokenSource(TimeoutConstants.GetPrematchTimeout);

                var localGame = _localGameRepository.Get(fixtureId);

                // Prematch data is fetched by stream key, so a game that isn't stored locally
                // cannot be refreshed; this error is logged and shown as the refresh-failed
                // message.
                if (localGame is null)
                {
                    throw new ArgumentException("Local game does not exist.");
                }

                var prematchData = await _gameLifecycleManager.GetPrematchData(
                        localGame.StreamKey,
                        requestMetadata.CorrelationId,
                        gameTimeout.Token)
                    .ConfigureAwait(false);

                _gameChangesNotifier.NotifyPrematchPlayersUpdated(
                    new NotifierContext(fixtureId, requestMetadata.CorrelationId, false),
                    LocalStorageTranslator.TranslatePlayers(prematchData.Setup?.TeamOne?.Players, TeamId.TeamOne),
                    LocalStorageTranslator.TranslatePlayers(prematchData.Setup?.TeamTwo?.Players, TeamId.TeamTwo));
            }
            catch (GameLifecycleException ex)
            {
                throw HubHelper.Failure(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{fixtureId}] Failed to get prematch players.", fixtureId);
                throw HubHelper.Failure(UiResources.CouldNotRefreshPlayerList);
            }
        }

        #endregion SetupGame
    }
}
