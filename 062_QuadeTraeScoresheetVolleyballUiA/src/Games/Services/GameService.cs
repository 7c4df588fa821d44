/*
 * Builds the UI Game view model for a fixture and forwards setup changes to a change notifier.
 * GetGame chooses between two sources. If a local game exists and the event store holds no events
 * for the fixture, a not-started game is built from locally stored setup. Otherwise everything
 * comes from the shared aggregator's value. The constructor subscribes six handlers to the
 * aggregator's setup events. Each handler wraps the event in a NotifierContext, translates the
 * relevant part from the event args or from a fresh read of the shared value, and calls the
 * matching notifier method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using GameState = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameState;
using GameFeatures = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameFeatures;
using Player = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Player;
using Official = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Official;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Services
{
    public class GameService : IGameViewModelProvider
    {
        private const string TeamOneDefaultColor = "#0146AE"; // Default value used if no team one color is set
        private const string TeamTwoDefaultColor = "#CD1141"; // Default value used if no team two color is set

        private readonly IEventStore _eventStore;
        private readonly IGameActionService _gameActionService;
        private readonly IGameChangesNotifier _gameChangesNotifier;
        private readonly ILocalGameRepository _localGameRepository;
        /// <summary>
        /// Serves as both the source of the per-fixture aggregated value and the publisher of the
        /// setup events handled below.
        /// </summary>
        private readonly ISharedActionAggregator _sharedActionAggregator;
        private readonly GameFeaturesProvider _gameFeaturesProvider;
        private readonly ISetupDataProvider _setupDataProvider;


        public GameService(IGameChangesNotifier gameChangesNotifier, ILocalGameRepository localGameRepository, ISharedActionAggregator sharedActionAggregator, IGameActionService gameActionService, IEventStore eventStore, GameFeaturesProvider gameFeaturesProvider, ISetupDataProvider setupDataProvider)
        {
            _gameChangesNotifier = gameChangesNotifier;
            _localGameRepository = localGameRepository;
            _sharedActionAggregator = sharedActionAggregator;
            _gameActionService = gameActionService;
            _eventStore = eventStore;
            _gameFeaturesProvider = gameFeaturesProvider;
            _setupDataProvider = setupDataProvider;

            // Handlers attach when the service is constructed and take the fixture from each
            // event's args. One instance therefore reacts to events for any fixture.
            _sharedActionAggregator.GameSetupEvents.SetupConfirmed += HandleSetupConfirmed;
            _sharedActionAggregator.GameSetupEvents.GameDetailsUpdated += HandleGameDetailsUpdated;
            _sharedActionAggregator.GameSetupEvents.RulesetUpdated += HandleRulesetUpdated;
            _sharedActionAggregator.GameSetupEvents.TeamDetailsUpdated += HandleTeamDetailsUpdated;
            _sharedActionAggregator.GameSetupEvents.TeamPlayersUpdated += HandleTeamPlayersUpdated;
            _sharedActionAggregator.GameSetupEvents.OfficialsUpdated += HandleOfficialsUpdated;
        }

        public Game GetGame(string fixtureId)
        {
            // localGame may be null. It is still passed to the setup provider as is, and gameKind
            // then falls back to default(GameKind).
            var localGame = _localGameRepository.Get(fixtureId);

            var gameSetup = _setupDataProvider.Get(localGame);
            var gameKind = localGame != null ? localGame.GameKind.Translate<GameKind>() : default;
            // Because of short-circuiting, the event store is loaded only when a local game
            // exists. Examples: local game with 0 events takes the local path. Local game with 3
            // events takes the shared path. No local game takes the shared path without loading
            // events.
            if (localGame != null && !_eventStore.Load(fixtureId).Any())
            {
                return GetGameFromLocalStorage(fixtureId, gameSetup, gameKind);
            }

            return GetGameFromSharedValue(fixtureId, gameKind);
        }

        private Game GetGameFromLocalStorage(string fixtureId, GameSetup setup, GameKind gameKind)
        {
            // The base ruleset and league come from the static GameRuleset. The stored rules are
            // passed alongside it to TranslateRuleset.
            var ruleset = AutoTranslator.Translate<Ruleset>(GameRuleset.Ruleset);
            ruleset.League = AutoTranslator.Translate<VolleyballLeague>(GameRuleset.League);

            // setup may be null, and the null-conditional accesses then hand null to the
            // translators instead of throwing here. With no recorded events, the game starts
            // NotStarted with an empty scoreboard, action log and notes, no interruption and
            // Correct reliability.
            var game = new Game
            {
                FixtureId = fixtureId,

                Setup = new Models.Setup.Setup
                {
                    GameDetails = LocalStorageTranslator.TranslateGameDetails(setup),
                    Ruleset = LocalStorageTranslator.TranslateRuleset(setup?.Rules, ruleset),
                    TeamOne = LocalStorageTranslator.TranslateTeam(setup?.TeamOne, TeamId.TeamOne),
                    TeamTwo = LocalStorageTranslator.TranslateTeam(setup?.TeamTwo, TeamId.TeamTwo),
                    Officials = LocalStorageTranslator.TranslateOfficials(setup?.Officials),
                    GameFeatures = _gameFeaturesProvider.GameFeatures.Translate<GameFeatures>()
                },

                GameState = GameState.NotStarted,
                Scoreboard = new Scoreboard(),
                GameKind = gameKind,
                ActionLog = new List<GameAction>(),
                InterruptionType = null,
                ScoreReliabilityType = Models.Setup.ScoreReliabilityType.Correct,
                GameNotes = new List<GameNote>()
            };

            // Default colors are applied only where local setup holds no color.
            if (string.IsNullOrEmpty(game.Setup.TeamOne.Color))
            {
                game.Setup.TeamOne.Color = TeamOneDefaultColor;
            }

            if (string.IsNullOrEmpty(game.Setup.TeamTwo.Color))
            {
                game.Setup.TeamTwo.Color = TeamTwoDefaultColor;
            }

            return game;
        }

        private Game GetGameFromSharedValue(string fixtureId, GameKind gameKind)
        {
            // Supplies the setup, score, gameset and action-log data used throughout this method.
            var actionValue = _sharedActionAggregator.GetSharedValue(fixtureId);

            // Missing team details give a placeholder: team one is Home with the default color,
            // team two is Away. Translated details keep whatever color they carry, since no
            // default-color check follows on this path.
            var setupTOne = actionValue.Setup.TeamOneDetails != null
                ? actionValue.Setup.TeamOneDetails.Translate(TeamId.TeamOne)
                : new Models.Setup.Team
                {
                    TeamId = TeamId.TeamOne,
                    TeamAdvantage = Models.Setup.TeamAdvantage.Home,
                    Color = TeamOneDefaultColor
                };

            var setupTTwo = actionValue.Setup.TeamTwoDetails != null
                ? actionValue.Setup.TeamTwoDetails.Translate(TeamId.TeamTwo)
                : new Models.Setup.Team
                {
                    TeamId = TeamId.TeamTwo,
                    TeamAdvantage = Models.Setup.TeamAdvantage.Away,
                    Color = TeamTwoDefaultColor
                };

            // Without game details, ScheduledOn is the current local time. Two reads of the same
            // fixture can therefore return different schedules.
            var setupGameDetails = actionValue.Setup.GameDetails != null
                ? actionValue.Setup.GameDetails.Translate<Models.Setup.GameDetails>()
                : new Models.Setup.GameDetails { ScheduledOn = DateTime.Now };

            // Players are assigned after the team object is chosen, so placeholder teams also
            // receive the shared player arrays.
            setupTOne.Players = actionValue.Setup.TeamOnePlayers
                .Select(each => each.Translate<Player>())
                .ToArray();

            setupTTwo.Players = actionValue.Setup.TeamTwoPlayers
                .Select(each => each.Translate<Player>())
                .ToArray();

            var ruleset = AutoTranslator.Translate<Ruleset>(GameRuleset.Ruleset);
            ruleset.League = AutoTranslator.Translate<VolleyballLeague>(GameRuleset.League);

            var scoreboard = actionValue.GameScore.Scoreboard.Translate<Scoreboard>();
            // A current gameset number of 0 leaves the translated scoreboard's gameset fields
            // untouched. Otherwise the number is copied and used as the key into Gamesets. For
            // example, number 2 reads Gamesets[2].State.
            if (actionValue.Gameset.CurrentGamesetNumber != 0)
            {
                scoreboard.CurrentGamesetNumber = actionValue.Gameset.CurrentGamesetNumber;
                var currentGamesetState = actionValue.Gameset.Gamesets[actionValue.Gameset.CurrentGamesetNumber].State;
                scoreboard.CurrentGamesetState = currentGamesetState.Translate<GamesetState>();
            }

            // The action log is translated together with the updated game actions from the action
            // service. Game state, interruption, reliability and notes are all translated from the
            // shared setup.
            return new Game
            {
                FixtureId = fixtureId,
                Setup = new Models.Setup.Setup
                {
                    GameDetails = setupGameDetails,
                    Ruleset = ruleset,
                    TeamOne = setupTOne,
                    TeamTwo = setupTTwo,
                    Officials = actionValue.Setup.Officials.Translate<List<Official>>(),
                    GameFeatures = _gameFeaturesProvider.GameFeatures.Translate<GameFeatures>()
                },
                GameState = actionValue.Setup.GameState.Translate<GameState>(),
                Scoreboard = scoreboard,
                GameKind = gameKind,
                ActionLog =
                    actionValue.ActionLog.Actions.Translate(_gameActionService.GetUpdatedGameActions()
                        .ToList()),
                InterruptionType = actionValue.Setup.InterruptionType.Translate<InterruptionType?>(),
                ScoreReliabilityType =
                    actionValue.Setup.ScoreReliabilityType.Translate<Models.Setup.ScoreReliabilityType>(),
                GameNotes = actionValue.Setup.GameNotes.Translate<List<GameNote>>()
            };
        }

        /// <summary>
        /// Confirming setup is reported only as a game-state change; no setup data goes with it.
        /// </summary>
        private void HandleSetupConfirmed(object sender, SetupConfirmedEventArgs @event)
        {
            OnGameStateChanged(@event);
        }

        private void HandleRulesetUpdated(object sender, RulesetUpdatedEventArgs @event)
        {
            var context = new NotifierContext(@event);

            // The notified ruleset comes from the static GameRuleset, not from the event. Unlike
            // GetGame, no League is assigned to it here.
            var ruleset = GameRuleset.Ruleset.Translate<Ruleset>();
            _gameChangesNotifier.NotifyRulesetUpdated(context, ruleset);
        }

        private void HandleGameDetailsUpdated(object sender, GameDetailsUpdatedEventArgs @event)
        {
            var context = new NotifierContext(@event);
            var gameDetails = @event.GameDetails.Translate<Models.Setup.GameDetails>();
            _gameChangesNotifier.NotifyGameDetailsUpdated(context, gameDetails);
        }

        private void HandleTeamDetailsUpdated(object sender, TeamDetailsUpdatedEventArgs @event)
        {
            var context = new NotifierContext(@event);

            // Both team details are translated from the event args and sent in a single
            // notification.
            var teamOne = @event.TeamOneDetails.Translate(TeamId.TeamOne);
            var teamTwo = @event.TeamTwoDetails.Translate(TeamId.TeamTwo);
            _gameChangesNotifier.NotifyTeamDetailsUpdated(context, teamOne, teamTwo);
        }

        private void HandleTeamPlayersUpdated(object sender, TeamPlayersUpdatedEventArgs @event)
        {
            var context = new NotifierContext(@event);

            // Both rosters are translated from the event args and sent together in one call.
            var teamOnePlayers = @event.TeamOnePlayers.Select(each => each.Translate<Player>()).ToArray();
            var teamTwoPlayers = @event.TeamTwoPlayers.Select(each => each.Translate<Player>()).ToArray();

            _gameChangesNotifier.NotifyPlayersDetailsUpdated(context, teamOnePlayers, teamTwoPlayers);
        }

        private void HandleOfficialsUpdated(object sender, OfficialsUpdatedEventArgs @event)
        {
            // Officials are read from the shared value as it stands when the handler runs, not
            // from the event args.
            var actionValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);

            var context = new NotifierContext(@event);
            var officials = actionValue.Setup.Officials.Translate<List<Official>>();
            _gameChangesNotifier.NotifyOfficialsUpdated(context, officials);
        }

        /// <summary>
        /// Reloads the shared value for the event's fixture and sends its translated game state.
        /// HandleSetupConfirmed is its caller.
        /// </summary>
        private void OnGameStateChanged(BaseEventArgs eventArgs)
        {
            var actionValue = _sharedActionAggregator.GetSharedValue(eventArgs.FixtureId);

            var context = new NotifierContext(eventArgs);

            var gameState = actionValue.Setup.GameState.Translate<GameState>();
            _gameChangesNotifier.NotifyGameStateChanged(context, gameState);
        }
    }
}
