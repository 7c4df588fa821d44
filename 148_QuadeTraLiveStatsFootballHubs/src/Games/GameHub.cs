/*
 * Exposes a SignalR hub through which scoring clients create, open, close and delete football
 * fixtures and log match events, from setup and clock changes to goals, cards, penalties,
 * substitutions and VAR reviews. Most methods turn their arguments into one domain command and
 * send it for a single fixture through GameLifecycleManager.SendCommand. Along the way,
 * CommandTranslator converts client enums and models, and Milliseconds() turns integer times into
 * TimeSpans. Edit and insert requests carry a whole action container, which EditCommandFactory or
 * InsertCommandFactory turns into a command; EditGameAction or InsertGameAction then adds the
 * review flag, position and envelope metadata. Read-only queries go straight to the aggregators
 * and the players-on-pitch calculator. Failures are logged and rethrown through HubHelper.Failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Movement;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Commands.Risks;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Football.Hubs.ExistingGames;
using QuadeTra.LiveStats.Football.Hubs.Properties;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Utils;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;
using CardType = QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType;
using Official = QuadeTra.LiveStats.Football.Hubs.Games.Models.Official;
using Location = QuadeTra.LiveStats.Football.Hubs.Games.Models.Location;
using GameActionRelativePosition = QuadeTra.LiveStats.Football.Hubs.Games.Models.GameActionRelativePosition;
using Person = QuadeTra.LiveStats.Football.Hubs.Games.Models.Person;
using GameDetails = QuadeTra.LiveStats.Football.Hubs.Games.Models.GameDetails;
using Rules = QuadeTra.LiveStats.Football.Hubs.Games.Models.Rules;
using TeamFormation = QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations.TeamFormation;
using BookingReason = QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions.BookingReason;
using Player = QuadeTra.LiveStats.Football.Hubs.Games.Models.Player;
using TeamsAttackDirection = QuadeTra.LiveStats.Football.Hubs.Games.Models.TeamsAttackDirection;

#pragma warning disable 1591

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
	/// <summary>
	/// Strongly typed SignalR hub. In the methods shown here, client notifications go through the
	/// injected _broadcaster, not the hub's own Clients property. ASP.NET Core SignalR creates a
	/// hub instance per invocation, so the instance fields hold only injected services. Every
	/// method therefore names its fixture explicitly through a fixtureId argument instead of
	/// relying on per-connection state.
	/// </summary>
	public sealed class GameHub: Hub<IGameHubClient>
	{
		/// <summary>
		/// Static, so one logger serves every hub instance. Each error path in this class writes to
		/// it before rethrowing, both the inline catch blocks and the LogAndRethrowFailure helper.
		/// </summary>
		private static readonly ILogger _logger = LoggerManager.GetLogger<GameHub>();

		/// <summary>
		/// Target of almost every call: game creation, opening, closing and deletion, and command
		/// dispatch for a fixture. It is the only dependency the constructor checks for null.
		/// </summary>
		private readonly GameLifecycleManager _gameLifecycleManager;
		/// <summary>
		/// May be null. SavePrintSettings tests for that and refuses with a HubException instead of
		/// calling into a missing print manager.
		/// </summary>
		private readonly IPrintManager _printManager;
		/// <summary>
		/// Used only by SavePrintSettings, to tell clients about new print settings once the print
		/// manager has applied them.
		/// </summary>
		private readonly IGameHubClientNotifier _broadcaster;
        /// <summary>
        /// Supplies ids for players, staff and officials that arrive with Id 0.
        /// FilterEmptyAndAssignIds calls it once per such person, passing the fixture so ids are
        /// drawn per fixture.
        /// </summary>
        private readonly IPersonIdGenerator _personIdGenerator;
        /// <summary>
        /// Answers the before-action and after-action players-on-pitch queries. Its result holds
        /// both teams, and GetTeamPlayersOnPitch keeps one side.
        /// </summary>
        private readonly IPlayersOnPitchCalculator _playersOnPitchCalculator;
        /// <summary>
        /// Optional. DeleteGame calls it with the null-conditional operator, so a missing
        /// broadcaster only skips the games-list notification and does not fail the delete.
        /// </summary>
        private readonly ExistingGamesHubBroadcaster _existingGamesHubBroadcaster;
        /// <summary>
        /// The fully qualified aggregator type has its own Phase model, distinct from the hub's
        /// Phase. GetAttackDirectionsInPhase builds one from the other before querying it.
        /// </summary>
        private readonly Football.Aggregators.ActivePeriod.PhaseAggregator _phaseAggregator;
        /// <summary>
        /// Backs the read-only linking queries: VAR-able actions, unassigned injuries, unassigned
        /// scoring actions and cards. Each returns ActionContainer arrays that go to the client
        /// unchanged.
        /// </summary>
        private readonly GameAggregator _gameAggregator;

        /// <summary>
        /// Dependencies come from the service container. Only gameLifecycleManager is guarded.
        /// SavePrintSettings and DeleteGame are the only places that allow for a null dependency;
        /// the other services are used without a null test wherever they appear.
        /// </summary>
        public GameHub(GameLifecycleManager gameLifecycleManager, IPrintManager printManager, 
            IGameHubClientNotifier broadcaster, IPersonIdGenerator personIdGenerator,
            IPlayersOnPitchCalculator playersOnPitchCalculator,
            ExistingGamesHubBroadcaster existingGamesHubBroadcaster,
            Football.Aggregators.ActivePeriod.PhaseAggregator phaseAggregator, 
            GameAggregator gameAggregator)
		{
		    // Rejects a missing lifecycle manager before any field is assigned, so construction
		    // stops at the first and most used dependency.
		    Guard.ArgumentNotNull(gameLifecycleManager, nameof(gameLifecycleManager));

		    _gameLifecycleManager = gameLifecycleManager;
			_printManager = printManager;
			_broadcaster = broadcaster;
            _personIdGenerator = personIdGenerator;
            _playersOnPitchCalculator = playersOnPitchCalculator;
		    _existingGamesHubBroadcaster = existingGamesHubBroadcaster;
		    _phaseAggregator = phaseAggregator;
		    _gameAggregator = gameAggregator;
        }

		/// <summary>
		/// Creates a fresh game through the lifecycle manager and returns its Game to the calling
		/// client. No command goes through SendCommand here; creation is a direct manager call.
		/// </summary>
		public Game CreateNewGame(RequestMetadata requestMetadata)
		{
			try
			{
				return _gameLifecycleManager.CreateNewGame();
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to create new game setup.");
				// This form of HubHelper.Failure carries both a localized resource message and the
				// caught exception. LogAndRethrowFailure, used by most later handlers, forwards
				// only the caught exception's message text.
				throw HubHelper.Failure(Resources.Couldn_t_create_new_game_setup, ex);
			}
		}

		/// <summary>
		/// Same flow as CreateNewGame, but through the manager's training-game creation. It reports
		/// failures with the same resource message and its own log text.
		/// </summary>
		public Game CreateNewTrainingGame(RequestMetadata requestMetadata)
		{
			try
			{
				return _gameLifecycleManager.CreateNewTrainingGame();
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to create new test game setup.");
				throw HubHelper.Failure(Resources.Couldn_t_create_new_game_setup, ex);
			}
		}

		/// <summary>
		/// Passes fixtureId to the manager's CreateNewTrainingGame overload so the training game
		/// uses that identifier. Unlike OpenGame, the id is not trimmed before use.
		/// </summary>
		public Game CreateNewTrainingGameWithFixtureId(RequestMetadata requestMetadata, string fixtureId)
		{
		    try
		    {
		        return _gameLifecycleManager.CreateNewTrainingGame(fixtureId);
		    }
		    catch (Exception ex)
		    {
		        _logger.Error(ex, "Failed to create new test from dwh game.");
		        throw HubHelper.Failure(Resources.Couldn_t_create_new_game_setup, ex);
		    }
		}

        /// <summary>
        /// Third creation path, delegating to CreateNewOfficialAltavanTrainingGame. It returns the
        /// Game and handles errors the same way as the other create methods.
        /// </summary>
        public Game CreateNewOfficialAltavanTrainingGame(RequestMetadata requestMetadata)
		{
			try
			{
				return _gameLifecycleManager.CreateNewOfficialAltavanTrainingGame();
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to create new official altavan training game.");
				throw HubHelper.Failure(Resources.Couldn_t_create_new_game_setup, ex);
			}
		}

		/// <summary>
		/// Opens a fixture that already exists and returns its Game. OpenGame is the only method
		/// here that trims the id; the other methods pass fixtureId through as received.
		/// </summary>
		public Game OpenGame(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				// Trim makes " 1234 " and "1234" open the same game. A null fixtureId throws here,
				// inside the try block, and reaches the client as the open-game failure message.
				return _gameLifecycleManager.OpenExistingGame(fixtureId.Trim());
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to open game: {0}.", fixtureId);
				throw HubHelper.Failure(Resources.Couldn_t_open_the_game, ex);
			}
		}

		/// <summary>
		/// Creates a game from a LeagueGame description and returns nothing to the caller. A client
		/// that needs the resulting Game must open it separately.
		/// </summary>
		public void CreateLeagueGame(RequestMetadata requestMetadata, LeagueGame leagueGame)
		{
		    try
		    {
		       _gameLifecycleManager.CreateLeagueGame(leagueGame);
		    }
		    catch (Exception ex)
		    {
		        // The failure log identifies the game by leagueGame.StreamKey rather than a
		        // fixtureId. The client gets the same "couldn't open" resource text as OpenGame.
		        _logger.Error(ex, "Failed to open game: {0}.", leagueGame.StreamKey);
		        throw HubHelper.Failure(Resources.Couldn_t_open_the_game, ex);
		    }
		}

        /// <summary>
        /// Asks the manager to close the fixture. Unlike DeleteGame, no games-list notification is
        /// sent from this method.
        /// </summary>
        public void CloseGame(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                _gameLifecycleManager.CloseGame(fixtureId);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while closing game: {0}.", fixtureId);
                throw HubHelper.Failure(Resources.Couldn_t_close_the_game_properly, ex);
            }
        }

        /// <summary>
        /// Deletes the fixture and then refreshes listeners of the existing-games list. The
        /// notification runs only if DeleteGame returned normally.
        /// </summary>
        public void DeleteGame(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                _gameLifecycleManager.DeleteGame(fixtureId);
                // An exception thrown by the notification is caught by the same handler. It is
                // reported with the delete failure message even though the manager's delete
                // already completed.
                _existingGamesHubBroadcaster?.NotifyGamesUpdated();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to delete game: {0}.", fixtureId);
                throw HubHelper.Failure(Resources.Couldn_t_delete_the_game, ex);
            }
        }

        /// <summary>
        /// Sends FinishGameCommand. The game time is optional: null leaves GameTime null, while
        /// 5400000 becomes a 90-minute TimeSpan through Milliseconds().
        /// </summary>
        public async Task FinishGame(RequestMetadata requestMetadata, string fixtureId, int? currentPeriodGameTimeMilliseconds = null)
        {
            try
            {
                // The generic SendCommand overload takes the fixture, the request metadata and a
                // lambda that fills the command's payload fields. Most handlers below use this
                // form; a few build the command themselves and use the single-argument overload.
                await _gameLifecycleManager.SendCommand<FinishGameCommand>(fixtureId, requestMetadata,
                    c => { c.GameTime = currentPeriodGameTimeMilliseconds?.Milliseconds(); });
            }
            catch (Exception ex)
            {
                _logger.Error(ex,"Failed to finish game: {0}.",fixtureId);
                throw HubHelper.Failure(Resources.GameHub_FinishGame_Couldn_t_finish_the_game, ex);
            }
        }

        /// <summary>
        /// Sends FinalizeGameCommand with nothing beyond fixture and request metadata. Errors carry
        /// the finalize-specific resource message, not the original exception text alone.
        /// </summary>
        public async Task FinalizeGame(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<FinalizeGameCommand>(fixtureId, requestMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to finalize game: {0}.", fixtureId);
                throw HubHelper.Failure(Resources.GameHub_FinalizeGame_Couldn_t_finalize_the_game, ex);
            }
        }

        /// <summary>
        /// Read-only pass-through to GameAggregator. There is no try block, so an exception here is
        /// neither logged nor wrapped by this hub. includeLinkedToSelf is forwarded unchanged; the
        /// aggregator decides what it means for actions already linked to actionId.
        /// </summary>
        public ActionContainer[] GetVarableContainers(RequestMetadata requestMetadata, string fixtureId, int actionId, bool includeLinkedToSelf)
        {
            return _gameAggregator.GetVarableContainers(fixtureId, actionId, includeLinkedToSelf);
        }

        /// <summary>
        /// Same pass-through pattern as GetVarableContainers, here for injuries not yet assigned,
        /// scoped by actionId and the includeLinkedToSelf switch.
        /// </summary>
        public ActionContainer[] GetUnassignedInjuriesForLinking(RequestMetadata requestMetadata, string fixtureId, int actionId, bool includeLinkedToSelf)
        {
            return _gameAggregator.GetUnassignedInjuriesForLinking(fixtureId, actionId, includeLinkedToSelf);
        }

        /// <summary>
        /// Adds a team filter to the query for scoring actions. This teamId is the hub's client
        /// enum and is handed to the aggregator without CommandTranslator.
        /// </summary>
        public ActionContainer[] GetUnassignedScoringActionsForLinking(RequestMetadata requestMetadata, string fixtureId, int actionId, TeamId teamId, bool includeLinkedToSelf)
        {
            return _gameAggregator.GetUnassignedScoringActionsForLinking(fixtureId, actionId, teamId, includeLinkedToSelf);
        }

        /// <summary>
        /// Card counterpart of the scoring-action query. It is also team-scoped, and errors are
        /// also left unlogged and unwrapped here.
        /// </summary>
        public ActionContainer[] GetCardsForLinking(RequestMetadata requestMetadata, string fixtureId, int actionId, TeamId teamId, bool includeLinkedToSelf)
        {
            return _gameAggregator.GetCardsForLinking(fixtureId, actionId, teamId, includeLinkedToSelf);
        }

        /// <summary>
        /// Replaces the fixture's statisticians list. Each client Statistician is translated to the
        /// domain model.
        /// </summary>
        public async Task UpdateStatisticians(RequestMetadata requestMetadata, string fixtureId, Statistician[] statisticians)
        {
            try
            {
                // A null array becomes an empty domain array, so sending null and sending an empty
                // list produce the same command payload.
                await _gameLifecycleManager.SendCommand<UpdateStatisticiansCommand>(fixtureId, requestMetadata, c => { c.Statisticians = statisticians?.Select(CommandTranslator.Translate).ToArray() ?? Array.Empty<Football.Domain.Events.Setup.Models.Statistician>(); });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while updating statisticians for game {0}.", fixtureId);
                throw HubHelper.Failure(Resources.GameHub_UpdateStatisticians_Couldn_t_update_statisticians, ex);
            }
        }

        /// <summary>
        /// Sends game details, rules and officials together in one UpdateGameInformationCommand.
        /// validate is only carried on the command; this method does no validation of its own.
        /// </summary>
        public async Task UpdateGameInformation(RequestMetadata requestMetadata, string fixtureId, GameDetails gameDetails, IEnumerable<Official> officials, Rules rules, bool validate)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<UpdateGameInformationCommand>(fixtureId, requestMetadata, c =>
                {
                    c.GameDetails = CommandTranslator.Translate(gameDetails);
                    c.Rules = CommandTranslator.Translate(rules);
                    // Officials pass through FilterEmptyAndAssignIds, then translation, then a
                    // read-only wrapper. A null officials argument makes the whole chain null, so
                    // the pattern match fails and Officials is set to null, not to an empty
                    // collection.
                    c.Officials = FilterEmptyAndAssignIds(officials, fixtureId)?.Select(CommandTranslator.Translate).ToArray() is { } translatedOfficials ? new System.Collections.ObjectModel.ReadOnlyCollection<Football.Domain.Commands.Setup.Official>(translatedOfficials) : null;
                    c.Validate = validate;
                });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while updating game information for game {0}.", fixtureId);
                throw HubHelper.Failure(Resources.GameHub_UpdateGameInformation_Couldn_t_update_match_information, ex);
            }
        }

        /// <summary>
        /// Replaces both squads. Filtering and id assignment run before SendCommand, on the
        /// caller's own Player objects. Generated ids are therefore written into those objects
        /// before the command is even built.
        /// </summary>
        public async Task UpdatePlayers(RequestMetadata requestMetadata, string fixtureId, Player[] teamOnePlayers, Player[] teamTwoPlayers, bool validate)
        {
            try
            {
                teamOnePlayers = FilterEmptyAndAssignIds(teamOnePlayers, fixtureId);
                teamTwoPlayers = FilterEmptyAndAssignIds(teamTwoPlayers, fixtureId);
                await _gameLifecycleManager.SendCommand<UpdatePlayersCommand>(fixtureId, requestMetadata, c =>
                {
                    // A null squad becomes an empty read-only collection, unlike officials in
                    // UpdateGameInformation, which stay null. Example: teamOnePlayers null gives
                    // TeamOnePlayers with Count 0, while teamTwoPlayers is translated as usual.
                    c.TeamOnePlayers = new System.Collections.ObjectModel.ReadOnlyCollection<Football.Domain.Commands.Setup.Player>((teamOnePlayers == null ? null : CommandTranslator.Translate(teamOnePlayers)?.ToArray()) ?? Array.Empty<Football.Domain.Commands.Setup.Player>());
                    c.TeamTwoPlayers = new System.Collections.ObjectModel.ReadOnlyCollection<Football.Domain.Commands.Setup.Player>((teamTwoPlayers == null ? null : CommandTranslator.Translate(teamTwoPlayers)?.ToArray()) ?? Array.Empty<Football.Domain.Commands.Setup.Player>());
                    c.Validate = validate;
                });
            }
            catch (Exception ex)
            {
                // Logs with the fixture id. The exception thrown to the client carries only the
                // original message text.
                LogAndRethrowFailure(ex,"Error while updating players information for game {0}.", fixtureId);
            }
        }

        /// <summary>
        /// Applies print and report settings through the print manager, then notifies clients.
        /// Nothing is sent to the lifecycle manager, so this path bypasses SendCommand entirely.
        /// </summary>
        public void SavePrintSettings(RequestMetadata requestMetadata, string fixtureId, FixturePrintAndReportSettings printAndReportSettings, bool validate)
        {
            // With validate set, both print-setting sections must be present. These guards and the
            // print-manager check below run before the try block, so their exceptions reach the
            // client as thrown, not through HubHelper.Failure. A null printAndReportSettings with
            // validate set also fails here.
            if (validate)
            {
                Guard.ArgumentNotNull(printAndReportSettings.DefaultPrintSettings, nameof(printAndReportSettings.DefaultPrintSettings));
                Guard.ArgumentNotNull(printAndReportSettings.QuickPrintSettings, nameof(printAndReportSettings.QuickPrintSettings));
            }

            // Without a print manager nothing can be stored. The method logs and stops with a
            // HubException carrying the "printing will not be possible" resource text.
            if (_printManager == null)
            {
                _logger.Error("Error in saving print settings, PrintManager is not present.");
                throw new HubException(Resources.GameHub_SavePrintSettings_Print_settings_could_not_be_saved__Printing_will_not_be_possible_);
            }
            
            try
            {
                _printManager.ApplySettings(fixtureId, printAndReportSettings);
                // The notification carries the request's CorrelationId. It is reached only after
                // ApplySettings returns normally, so clients are not told about settings that
                // failed to apply.
                _broadcaster.NotifyPrintSettingsUpdated(requestMetadata.CorrelationId, fixtureId, printAndReportSettings);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while setting print settings for game {0}.", fixtureId);
                throw HubHelper.Failure(Resources.GameHub_SavePrintSettings_Coulnd_not_set_print_settings_for_the_game_, ex);
            }
        }

		/// <summary>
		/// Replaces both teams' details. Staff lists are filtered and given ids first. A null
		/// teamOne or teamTwo throws at the Staff access and is reported through
		/// LogAndRethrowFailure.
		/// </summary>
		public async Task UpdateTeams(RequestMetadata requestMetaData, string fixtureId, Team teamOne, Team teamTwo, bool validate)
		{
			try
			{
                teamOne.Staff = FilterEmptyAndAssignIds(teamOne.Staff, fixtureId);
                teamTwo.Staff = FilterEmptyAndAssignIds(teamTwo.Staff, fixtureId);
                // Built in full here rather than through the configuring overload. It gets a new
                // Guid for Id, the request's CorrelationId and the fixture, then both translated
                // teams and the validate flag.
                var command = new UpdateTeamDetailsCommand
                {
                    Id = Guid.NewGuid(),
                    CorrelationId = requestMetaData.CorrelationId,
                    FixtureId = fixtureId,
                    TeamOne = CommandTranslator.Translate(teamOne),
                    TeamTwo = CommandTranslator.Translate(teamTwo),
                    Validate = validate,
                };
                // Non-generic overload: the command is already complete, so no configuring lambda
                // is passed.
                await _gameLifecycleManager.SendCommand(command);
			}
			catch (Exception ex)
			{
                LogAndRethrowFailure(ex,"Error while updating team details for game {0}", fixtureId);
			}
		}

        /// <summary>
        /// Returns a suggested layout for one team's starters in a named formation. It is computed
        /// locally, without sending any command or changing game state.
        /// </summary>
        public TeamFormation AssignPlayersForFormation(RequestMetadata requestMetadata, string fixtureId, TeamId teamId, string formationName)
        {
            try
            {
                // A null name returns null at once, before the game is opened or teamId is
                // checked. So a null name with TeamId.None is not rejected.
                if (formationName == null)
                {
                    return null;
                }
                // Opens the fixture only to read its setup. fixtureId is not trimmed here, unlike
                // in OpenGame.
                var game = _gameLifecycleManager.OpenExistingGame(fixtureId);
                // TeamId.None cannot select a squad and is rejected. The ArgumentException is
                // caught below and rewrapped, so the client sees the assign-players failure
                // message with the exception attached.
                if (teamId == TeamId.None)
                {
                    throw new ArgumentException(string.Format(Resources.GameHub_AssignPlayersForFormation_Invalid_team_id___0_, teamId), "teamId");
                }
                // After the None check, any teamId other than TeamOne selects team two's players.
                // Only those with IsStarter set reach the assigner; substitutes are left out.
                var players = (teamId == TeamId.TeamOne ? game.Setup.TeamOnePlayers : game.Setup.TeamTwoPlayers).Where(p => p.IsStarter);

                // A new FormationAssigner is created per call, so no assignment state carries over
                // between requests. Its result goes back to the client as returned.
                var assigner = new FormationAssigner();
                return assigner.AssignPlayers(formationName, players);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to assign players for game {0}, team {1} and formation {2}.", fixtureId, teamId, formationName);
                throw HubHelper.Failure(Resources.GameHub_AssignPlayersForFormation_Couldn_t_assign_players, ex);
            }
        }

		/// <summary>
		/// Both formations are translated and sent together on one command, with validate carried
		/// for the receiving side.
		/// </summary>
		public async Task UpdateFormations(RequestMetadata requestMetadata, string fixtureId, TeamFormation teamOneFormation, TeamFormation teamTwoFormation, bool validate)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<UpdateTeamFormationsCommand>(fixtureId, requestMetadata, c =>
				    {
                        c.TeamOneFormation = CommandTranslator.Translate(teamOneFormation);
                        c.TeamTwoFormation = CommandTranslator.Translate(teamTwoFormation);
                        c.Validate = validate;
				    });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error while updating team formations for game {0}", fixtureId);
			}
		}

		/// <summary>
		/// Records which team takes the opening kick-off. The client TeamId is translated to the
		/// command's team type.
		/// </summary>
		public async Task ChooseTeamForKickOff(RequestMetadata requestMetadata, string fixtureId, TeamId teamId)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<ChooseTeamForKickOffCommand>(fixtureId, requestMetadata, c =>
					{
					    c.KickOffTeam = CommandTranslator.Translate(teamId);
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error while choosing team which is kicking off for game {0}", fixtureId);
			}
		}

		/// <summary>
		/// Sets the attack direction of the kick-off team. Only that one direction travels on the
		/// command.
		/// </summary>
		public async Task UpdateKickOffTeamAttackDirection(RequestMetadata requestMetadata, string fixtureId, AttackDirection attackDirection)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<UpdateKickOffTeamAttackDirectionCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.KickOffTeamAttackDirection = CommandTranslator.Translate(attackDirection);
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error while updating teams shooting direction {0}", fixtureId);
			}
		}

        /// <summary>
        /// Read-only query. It converts the hub Phase (number and type) into the aggregator's Phase
        /// and asks the phase aggregator, then translates each team's direction back into client
        /// values.
        /// </summary>
        public TeamsAttackDirection GetAttackDirectionsInPhase(RequestMetadata requestMetadata, string fixtureId, Phase phase)
        {
            try
            {
                // A null phase is passed on as null; the aggregator decides what a null phase
                // selects.
                var transformedPhase = phase == null
                    ? null
                    : new Football.Aggregators.Phase(phase.Number, CommandTranslator.Translate(phase.Type));

                var result = _phaseAggregator.GetAttackDirectionsInPhase(fixtureId, transformedPhase);

                // TeamOneValue and TeamTwoValue are translated separately and paired into the
                // client TeamsAttackDirection.
                return new TeamsAttackDirection(CommandTranslator.Translate(result.TeamOneValue),
                    CommandTranslator.Translate(result.TeamTwoValue));
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error getting attack direction in phase {0}", fixtureId);
            }
            // LogAndRethrowFailure always throws, but the compiler cannot see that. This return
            // satisfies the rule that every code path returns a value; normal failure flow leaves
            // through the throw.
            return null;
        }

		/// <summary>
		/// Confirms the setup stage and carries whether trading features are enabled for this
		/// fixture.
		/// </summary>
		public async Task ConfirmGameSetup(RequestMetadata requestMetadata, string fixtureId, bool tradingFeaturesEnabled)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<ConfirmGameSetupCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.TradingFeaturesEnabled = tradingFeaturesEnabled;
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error while confirming game setup {0}", fixtureId);
			}
		}

        /// <summary>
        /// Records the attendance figure as given. No range check happens here, so 0 or a negative
        /// number goes onto the command unchanged.
        /// </summary>
        public async Task UpdateAttendance(RequestMetadata requestMetadata, string fixtureId, int attendance)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<UpdateAttendanceCommand>(fixtureId, requestMetadata,
                    c => { c.Attendance = attendance; });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error while updating attendance {0}", fixtureId);
            }
        }

		/// <summary>
		/// Sends KickOffGameCommand with no payload. Unlike the in-play handlers, it passes no game
		/// time.
		/// </summary>
		public async Task KickOffGame(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<KickOffGameCommand>(fixtureId, requestMetadata);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error while registering kick off {0}", fixtureId);
			}
		}

        /// <summary>
        /// Sends DeclarePlayersOnPitchCommand without a player list; only the fixture and request
        /// metadata go to SendCommand.
        /// </summary>
        public async Task DeclarePlayersOnPitch(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<DeclarePlayersOnPitchCommand>(fixtureId, requestMetadata);
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error while setting players on pitch {0}", fixtureId);
            }
        }

		/// <summary>
		/// Sets the prepared-for-kick-off flag. Sending false clears it, so one method both sets
		/// and unsets readiness.
		/// </summary>
		public async Task PreparedForKickOff(RequestMetadata requestMetadata, string fixtureId, bool isPrepared)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<PrepareForKickOffCommand>(fixtureId, requestMetadata, c => c.IsPrepared = isPrepared );
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error while setting kick of to ready {0}", fixtureId);
			}
		}

		/// <summary>
		/// Edits an existing kick-off action identified by gameActionId. The command is built in
		/// full here, with a new Id and the request's CorrelationId and TimeStampUtc. The nullable
		/// review flag is copied unchanged.
		/// </summary>
		public async Task EditGameKickOff(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamId teamKickedOff, bool? isFlaggedForReview)
		{
			try
			{
                var command = new EditGameKickOffCommand
                              {
                                  FixtureId = fixtureId,
                                  Id = Guid.NewGuid(),
                                  CorrelationId = requestMetadata.CorrelationId,
                                  TimeStampUtc = requestMetadata.TimeStampUtc,
                                  GameActionId = gameActionId,
                                  TeamId = CommandTranslator.Translate(teamKickedOff),
                                  IsFlaggedForReview = isFlaggedForReview
                              };
                // The command is complete, so the single-argument SendCommand is used.
                await _gameLifecycleManager.SendCommand(command);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error while editing kickoff for game {0}", fixtureId);
			}
		}

		/// <summary>
		/// Sets up the next period of play. The command carries no phase number or type, only the
		/// fixture and request metadata.
		/// </summary>
		public async Task SetupNextPhase(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<SetupNextPhaseCommand>(fixtureId, requestMetadata);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Failed to setup next phase");
			}
		}

		/// <summary>
		/// Counterpart of SetupNextPhase. Neither method checks the order of the two calls itself.
		/// </summary>
		public async Task StartCurrentPhase(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<StartCurrentPhaseCommand>(fixtureId, requestMetadata);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Failed to start phase");
			}
		}

		/// <summary>
		/// Edits a phase kick-off through the configuring SendCommand overload, unlike
		/// EditGameKickOff. isFlaggedForReview is nullable and passed through unchanged, null
		/// included.
		/// </summary>
		public async Task EditPhaseKickOff(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamId teamKickedOff, bool? isFlaggedForReview)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<EditPhaseKickOffCommand>(fixtureId, requestMetadata, c =>
				                                                                                             {
                                                                                                                 c.GameActionId = gameActionId;
					                                                                                             c.KickOffTeam = CommandTranslator.Translate(teamKickedOff);
				                                                                                                 c.IsFlaggedForReview = isFlaggedForReview;
				                                                                                             });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Failed to edit phase kick off");
			}
		}

		/// <summary>
		/// Ends the running phase at the given phase time. For example, 2820000 ms becomes 47
		/// minutes on PhaseGameTime.
		/// </summary>
		public async Task EndCurrentPhase(RequestMetadata requestMetadata, string fixtureId, int gameTimeInMilliseconds)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<EndCurrentPhaseCommand>(fixtureId, requestMetadata,c => c.PhaseGameTime = gameTimeInMilliseconds.Milliseconds());
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Failed to end current phase");
			}
		}

        /// <summary>
        /// Delegates to EditGameAction; the container's type decides which edit command the factory
        /// builds.
        /// </summary>
        public async Task EditPhaseEnd(RequestMetadata requestMetadata, string fixtureId, PhaseEndContainer phaseEndContainer, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, phaseEndContainer, isFlaggedForReview);
        }

		/// <summary>
		/// Confirms the current phase at a phase time, using the same millisecond-to-TimeSpan
		/// conversion as EndCurrentPhase.
		/// </summary>
		public async Task ConfirmCurrentPhase(RequestMetadata requestMetadata, string fixtureId, int gameTimeInMilliseconds)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<ConfirmCurrentPhaseCommand>(fixtureId, requestMetadata, c => c.PhaseGameTime = gameTimeInMilliseconds.Milliseconds());
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Failed to confirm current phase");
			}
		}

		/// <summary>
		/// Removes a period-transition action identified by its game action id.
		/// </summary>
		public async Task DeletePeriodTransition(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<DeletePeriodTransitionCommand>(fixtureId, requestMetadata, c => c.GameActionId = gameActionId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Failed to delete period transition");
			}
		}

		/// <summary>
		/// Corrects the clock. Both the time the client showed and the new time travel on the
		/// command. Example: 600000 and 660000 set PreviousGameTime to 10 minutes and GameTime to
		/// 11 minutes.
		/// </summary>
		public async Task AdjustClock(RequestMetadata requestMetadata, string fixtureId, int currentClockTimeMilliseconds, int updatedClockTimeMilliseconds)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<SetClockCommand>(fixtureId, requestMetadata, c =>
                                                                                                     {
                                                                                                         c.PreviousGameTime = currentClockTimeMilliseconds.Milliseconds();
                                                                                                         c.GameTime = updatedClockTimeMilliseconds.Milliseconds();
                                                                                                     });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adjusting clock {0}", fixtureId);
			}
		}

		/// <summary>
		/// Starts the clock from the client's current reading. StopClock below mirrors it with
		/// StopClockCommand and the same single time value.
		/// </summary>
		public async Task StartClock(RequestMetadata requestMetadata, string fixtureId, int currentClockTimeMilliseconds)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<StartClockCommand>(fixtureId, requestMetadata, c => c.GameTime = currentClockTimeMilliseconds.Milliseconds());
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Failed to start clock {0}", fixtureId);
			}
		}

		public async Task StopClock(RequestMetadata requestMetadata, string fixtureId, int currentClockTimeMilliseconds)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<StopClockCommand>(fixtureId, requestMetadata, c => c.GameTime = currentClockTimeMilliseconds.Milliseconds());
			}
			catch (Exception ex)
			{
                LogAndRethrowFailure(ex,"Failed to stop clock {0}", fixtureId);
			}
		}

		/// <summary>
		/// Changes the announced possible injury time at the current period time. Both values are
		/// converted from milliseconds; for example, an injury time of 180000 becomes 3 minutes.
		/// </summary>
		public async Task ChangePotentialInjuryTime(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, int injuryTimeInMilliseconds)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ChangePotentialInjuryTimeCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.InjuryTime = injuryTimeInMilliseconds.Milliseconds();
						c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error changing potential injury time {0}", fixtureId);
			}
		}

		/// <summary>
		/// Takes the same two values as ChangePotentialInjuryTime but sends AddInjuryTimeCommand,
		/// which records added time rather than the announced possible time.
		/// </summary>
		public async Task AddInjuryTime(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, int injuryTimeInMilliseconds)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddInjuryTimeCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.InjuryTime = injuryTimeInMilliseconds.Milliseconds();
						c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding injury time {0}", fixtureId);
			}
		}

		/// <summary>
		/// Edits an existing injury-time action. injuryTimeId goes into GameActionId,
		/// phaseGameTimeMilliseconds becomes GameTime, and the nullable review flag is passed as
		/// given.
		/// </summary>
		public async Task EditInjuryTime(RequestMetadata requestMetadata, string fixtureId, int injuryTimeId, int phaseGameTimeMilliseconds, int injuryTimeInMilliseconds, bool? isFlaggedForReview)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<EditInjuryTimeCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.InjuryTime = injuryTimeInMilliseconds.Milliseconds();
						c.GameTime = phaseGameTimeMilliseconds.Milliseconds();
                        c.GameActionId = injuryTimeId;
                        c.IsFlaggedForReview = isFlaggedForReview;
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error editing injury time {0}", fixtureId);
			}
		}

        /// <summary>
        /// Inserts an injury-time action through the shared InsertGameAction. Note that the helper
        /// takes the position before the container, the reverse of this method's parameter order.
        /// </summary>
        public async Task InsertInjuryTime(RequestMetadata requestMetadata, string fixtureId, InjuryTimeContainer injuryTimeContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, injuryTimeContainer, isFlaggedForReview);
        }

		/// <summary>
		/// Records which team now has the ball at the current period time.
		/// </summary>
		public async Task ChangeBallPossession(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamInPossession)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<ChangeBallPossessionCommand>(fixtureId, requestMetadata, c =>
				                                                                                                  {
				                                                                                                      c.TeamInPossession = CommandTranslator.Translate(teamInPossession);
				                                                                                                      c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                                  });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error changing ball possession {0}",  fixtureId);
			}
		}

		/// <summary>
		/// Records where the ball is at the current period time; the client Location is translated
		/// to the domain location type.
		/// </summary>
		public async Task ChangeBallLocation(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, Location location)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<ChangeBallLocationCommand>(fixtureId, requestMetadata,
                                            c =>
                                            {
                                                c.Location = CommandTranslator.Translate(location);
                                                c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
                                            });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error changing ball location {0}", fixtureId);
            }
		}

		/// <summary>
		/// Adds a goal at the current period time. GoalForTeam is set to
		/// teamAwardedWithPoints.Opponent(), not to the argument itself, so callers pass the team
		/// whose opponent the goal is credited to. ToggleActionRisk makes the same flip for goal
		/// risks.
		/// </summary>
		public async Task AddGoal(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamAwardedWithPoints)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddGoalCommand>(fixtureId, requestMetadata,
				                                     c =>
				                                     {
					                                     c.GoalForTeam = CommandTranslator.Translate(teamAwardedWithPoints.Opponent());
					                                     c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                     });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding a goal {0}", fixtureId);
            }
		}

	    /// <summary>
	    /// Variant of AddGoal that stores the VAR review which started the goal in
	    /// StartedBecauseOfVarId. It applies the same Opponent() flip to the team.
	    /// </summary>
	    public async Task AddGoalFromVar(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamAwardedWithPoints, int varId)
	    {
	        try
	        {
	             await _gameLifecycleManager.SendCommand<AddGoalCommand>(fixtureId, requestMetadata,
	                 c =>
	                 {
	                     c.GoalForTeam = CommandTranslator.Translate(teamAwardedWithPoints.Opponent());
	                     c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
	                     c.StartedBecauseOfVarId = varId;
	                 });
	        }
	        catch (Exception ex)
	        {
	            LogAndRethrowFailure(ex, "Error adding a goal from VAR {0}", fixtureId);
	        }
        }

	    /// <summary>
	    /// Variant linking the goal to the free kick that caused it through CausedByActionId. It
	    /// applies the same Opponent() flip as AddGoal.
	    /// </summary>
	    public async Task AddGoalFromFreeKick(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamAwardedWithPoints, int freeKickId)
	    {
	        try
	        {
	            await _gameLifecycleManager.SendCommand<AddGoalCommand>(fixtureId, requestMetadata,
	                c =>
	                {
	                    c.GoalForTeam = CommandTranslator.Translate(teamAwardedWithPoints.Opponent());
	                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
	                    c.CausedByActionId = freeKickId;
	                });
	        }
	        catch (Exception ex)
	        {
	            LogAndRethrowFailure(ex, "Error adding a goal {0} during free kick", fixtureId);
	        }
	    }

		/// <summary>
		/// Assigns an existing goal to a scorer. scorerPlayerId is nullable, so the scoring team
		/// can be set without naming a player.
		/// </summary>
		public async Task AllocateGoalToPlayer(RequestMetadata requestMetadata, string fixtureId, int goalId, TeamId scorerTeamId, int? scorerPlayerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AllocateGoalToPlayerCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.GameActionId = goalId;
						c.ScorerTeamId = CommandTranslator.Translate(scorerTeamId);
						c.ScorerPlayerId = scorerPlayerId;
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error allocating goal to player {0}",  fixtureId);
            }
		}

		/// <summary>
		/// Stores where on the pitch the goal identified by goalId was scored from.
		/// </summary>
		public async Task AssignGoalPitchLocation(RequestMetadata requestMetadata, string fixtureId, int goalId, Location location)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignGoalPitchLocationCommand>(fixtureId, requestMetadata, c =>
				                                                                                                     {
					                                                                                                     c.GameActionId = goalId;
					                                                                                                     c.GoalLocation = CommandTranslator.Translate(location);
				                                                                                                     });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning goal pitch location {0}", fixtureId);
			}
		}

		/// <summary>
		/// Confirms a pending game action of any kind by its id; the command is not specific to
		/// goals.
		/// </summary>
		public async Task ConfirmGameAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ConfirmGameActionCommand>(fixtureId, requestMetadata, c =>  c.GameActionId = gameActionId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex,"Error confirming game action {0} {1}", gameActionId, fixtureId);
			}
		}

		/// <summary>
		/// Stores the goal-net section and the location within it, each translated separately into
		/// domain types.
		/// </summary>
		public async Task AssignGoalNetSectionLocation(RequestMetadata requestMetadata, string fixtureId, int goalId, GoalNetSection section, Location locationWithinGoalNetSection)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignGoalNetSectionCommand>(fixtureId, requestMetadata, c =>
				                                                                                                  {
				                                                                                                      c.GameActionId = goalId;
				                                                                                                      c.Section = CommandTranslator.Translate(section);
				                                                                                                      c.LocationWithinSection = CommandTranslator.Translate(locationWithinGoalNetSection);
				                                                                                                  });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning goal net section {0}", fixtureId);
			}
		}

		/// <summary>
		/// Sets the body part used to score the goal identified by goalId.
		/// </summary>
		public async Task AssignGoalScoringBodyPart(RequestMetadata requestMetadata, string fixtureId, int goalId, GoalScoringBodyPart scoringBodyPart)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<AssignGoalScoringBodyPartCommand>(fixtureId, requestMetadata, c =>
				                                                                                                       {
					                                                                                                       c.GameActionId = goalId;
					                                                                                                       c.ScoringBodyPart = CommandTranslator.Translate(scoringBodyPart);
				                                                                                                       });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning goal scoring body part {0}", fixtureId);
			}
		}

		/// <summary>
		/// Adds the first assist to a goal. playerId is nullable, as for the scorer in
		/// AllocateGoalToPlayer, so the team alone can be recorded.
		/// </summary>
		public async Task AddAssist(RequestMetadata requestMetadata, string fixtureId, int goalId, TeamId teamId, int? playerId)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<AddAssistCommand>(fixtureId, requestMetadata, c =>
				                                                                                       {
					                                                                                       c.GameActionId = goalId;
					                                                                                       c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                       c.PlayerId = playerId;
				                                                                                       });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding assist to goal {0}", fixtureId);
			}
		}

		/// <summary>
		/// Second-assist counterpart of AddAssist: the same fields on AddSecondAssistCommand.
		/// </summary>
		public async Task AddSecondAssist(RequestMetadata requestMetadata, string fixtureId, int goalId,TeamId teamId, int? playerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddSecondAssistCommand>(fixtureId, requestMetadata, c =>
				                                                                                            {
					                                                                                            c.GameActionId = goalId;
					                                                                                            c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                            c.PlayerId = playerId;
				                                                                                            });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding second assist to goal {0}", fixtureId);
			}
		}

		/// <summary>
		/// Goal edits are rebuilt as a whole from the container by EditGameAction rather than field
		/// by field.
		/// </summary>
		public async Task EditGoal(RequestMetadata requestMetadata, string fixtureId, GoalContainer goalContainer, bool isFlaggedForReview)
		{
            await EditGameAction(requestMetadata, fixtureId, goalContainer, isFlaggedForReview);
		}

		/// <summary>
		/// Inserts a goal at a relative position in the action list through the shared insert path.
		/// </summary>
		public async Task InsertGoal(RequestMetadata requestMetadata, string fixtureId, GoalContainer goalContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
		{
		    await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, goalContainer, isFlaggedForReview);
		}

		/// <summary>
		/// Adds a shot for teamId at the current period time. Unlike AddGoal, the team is used as
		/// given, not flipped.
		/// </summary>
		public async Task AddShot(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<AddShotCommand>(fixtureId, requestMetadata,
                                 c =>
                                 {
                                     c.TeamId = CommandTranslator.Translate(teamId);
                                     c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
					             });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding a shot {0}", fixtureId);
            }
		}
		
	    /// <summary>
	    /// Shot caused by an earlier action, linked through CausedByActionId, with the team used as
	    /// given.
	    /// </summary>
	    public async Task AddShotFromAction(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId, int actionId)
	    {
	        try
	        {
	            await _gameLifecycleManager.SendCommand<AddShotCommand>(fixtureId, requestMetadata,
	                c =>
	                {
	                    c.TeamId = CommandTranslator.Translate(teamId);
	                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
	                    c.CausedByActionId = actionId;
	                });
	        }
	        catch (Exception ex)
	        {
	            LogAndRethrowFailure(ex, "Error adding a shot {0} during takeable action", fixtureId);
	        }
        }

		/// <summary>
		/// Assigns a shot to a player. playerId is a plain int here, so a shot cannot be cleared
		/// back to no player through this method.
		/// </summary>
		public async Task AllocateShotToPlayer(RequestMetadata requestMetadata, string fixtureId, int shotId, int playerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AllocateShotToPlayerCommand>(fixtureId, requestMetadata, c =>
				                                                                                                  {
					                                                                                                  c.GameActionId = shotId;
					                                                                                                  c.PlayerId = playerId;
				                                                                                                  });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error allocating shot to player {0}", fixtureId);
            }
		}

		/// <summary>
		/// Sets the outcome of the shot identified by shotId, translated from the client enum.
		/// </summary>
		public async Task AssignShotOutcome(RequestMetadata requestMetadata, string fixtureId, int shotId, ShotOutcome outcome)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignShotOutcomeCommand>(fixtureId, requestMetadata, c =>
				                                                                                              {
					                                                                                              c.GameActionId = shotId;
					                                                                                              c.ShotOutcome = CommandTranslator.Translate(outcome);
				                                                                                              });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning shot outcome {0}", fixtureId);
            }
		}

		/// <summary>
		/// Stores the outcome zone of a shot together with the location inside that zone.
		/// </summary>
		public async Task AssignShotOutcomeLocation(RequestMetadata requestMetadata, string fixtureId, int shotId, ShotOutcomeZone zone, Location locationWithinZone)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignShotOutcomeLocationCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.GameActionId = shotId;
						c.Zone = CommandTranslator.Translate(zone);
						c.LocationWithinZone = CommandTranslator.Translate(locationWithinZone);
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning shot outcome location {0}", fixtureId);
			}
		}

		/// <summary>
		/// Stores where on the pitch the shot was taken from.
		/// </summary>
		public async Task AssignShotPitchLocation(RequestMetadata requestMetadata, string fixtureId, int shotId, Location locationOnPitch)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignShotPitchLocationCommand>(fixtureId, requestMetadata, c =>
				                                                                                                    {
					                                                                                                    c.GameActionId = shotId;
					                                                                                                    c.Location = CommandTranslator.Translate(locationOnPitch);
				                                                                                                    });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning shot outcome location {0}", fixtureId);
			}
		}

		/// <summary>
		/// Maps the client's ShotSave value onto the two booleans the command expects.
		/// </summary>
		public async Task AssignShotSave(RequestMetadata requestMetadata, string fixtureId, int shotId, ShotSave saveResult)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<AssignSaveOnShotCommand>(fixtureId, requestMetadata, c =>
				                                                                                              {
					                                                                                              c.GameActionId = shotId;
					                                                                                              // Either save kind counts as saved. GoalKeeperSave
					                                                                                              // gives WasSaved true and IsTeamSave false, TeamSave
					                                                                                              // makes both true, and any other value makes both
					                                                                                              // false.
					                                                                                              c.WasSaved = saveResult.In(ShotSave.GoalKeeperSave, ShotSave.TeamSave);
                                                                                                          c.IsTeamSave = saveResult == ShotSave.TeamSave;
                                                                                              });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning save on shot {0}", fixtureId);
		    }
		}

        /// <summary>
        /// Shot edits go through the container-based edit path like goals.
        /// </summary>
        public async Task EditShot(RequestMetadata requestMetadata, string fixtureId, ShotContainer shotContainer, bool isFlaggedForReview)
        {
		    await EditGameAction(requestMetadata, fixtureId, shotContainer, isFlaggedForReview);
        }

        public async Task InsertShot(RequestMetadata requestMetadata, string fixtureId, ShotContainer shotContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, shotContainer, isFlaggedForReview);
	    }

		/// <summary>
		/// Adds a penalty for teamId at the current period time; the team is used unflipped.
		/// </summary>
		public async Task AddPenalty(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<AddPenaltyCommand>(fixtureId, requestMetadata,
                                 c =>
                                 {
                                     c.TeamId = CommandTranslator.Translate(teamId);
                                     c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
					             });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding a penalty {0}", fixtureId);
            }
		}

	    /// <summary>
	    /// Penalty started by a VAR review, linked through StartedBecauseOfVarId on the same
	    /// AddPenaltyCommand.
	    /// </summary>
	    public async Task AddPenaltyFromVar(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId, int varId)
	    {
	        try
	        {
	            await _gameLifecycleManager.SendCommand<AddPenaltyCommand>(fixtureId, requestMetadata,
	                c =>
	                {
	                    c.TeamId = CommandTranslator.Translate(teamId);
	                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
	                    c.StartedBecauseOfVarId = varId;
	                });
	        }
	        catch (Exception ex)
	        {
	            LogAndRethrowFailure(ex, "Error adding a penalty from VAR {0}", fixtureId);
	        }
        }

		/// <summary>
		/// Stores the pitch location of the penalty identified by penaltyId.
		/// </summary>
		public async Task AssignPenaltyPitchLocation(RequestMetadata requestMetadata, string fixtureId, int penaltyId, Location pitchLocation)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyPitchLocationCommand>(fixtureId, requestMetadata, c =>
					                                                                                                    {
						                                                                                                    c.GameActionId = penaltyId;
						                                                                                                    c.PitchLocation = CommandTranslator.Translate(pitchLocation);
                                                                                                                });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty pitch location {0}", fixtureId);
            }
		}

		/// <summary>
		/// Sets the penalty reason, translated from the client enum.
		/// </summary>
		public async Task AssignPenaltyReason(RequestMetadata requestMetadata, string fixtureId, int penaltyId, PenaltyReason reason)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyReasonCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.GameActionId = penaltyId;
						c.Reason = CommandTranslator.Translate(reason);
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty reason {0}", fixtureId);
            }
		}
		
		/// <summary>
		/// Puts fouledPlayerId into PlayerId of AssignPenaltyFoulCommittedByPlayerCommand. The
		/// player the foul was against is set by AssignPenaltyFoulAgainstPlayer, on a separate
		/// command.
		/// </summary>
		public async Task AssignPenaltyFouledPlayer(RequestMetadata requestMetadata, string fixtureId, int penaltyId, int fouledPlayerId)
		{
			try
			{
                    await _gameLifecycleManager.SendCommand<AssignPenaltyFoulCommittedByPlayerCommand>(
                        fixtureId, requestMetadata, c =>
                        {
                            c.GameActionId = penaltyId;
                            c.PlayerId = fouledPlayerId;
                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty fouled player {0}",fixtureId);
            }
		}

		/// <summary>
		/// Sends foulAgainstPlayerId on AssignPenaltyFoulAgainstPlayerCommand, the counterpart of
		/// the committed-by command above.
		/// </summary>
		public async Task AssignPenaltyFoulAgainstPlayer(RequestMetadata requestMetadata, string fixtureId, int penaltyId, int foulAgainstPlayerId)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<AssignPenaltyFoulAgainstPlayerCommand>(
				    fixtureId, requestMetadata, c =>
				                                {
					                                c.GameActionId = penaltyId;
					                                c.PlayerId = foulAgainstPlayerId;
				                                }
                    );
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty fouled player {0}",fixtureId);
            }
		}

		/// <summary>
		/// Assigns the player taking the penalty.
		/// </summary>
		public async Task AssignPenaltyTakingPlayer(RequestMetadata requestMetadata, string fixtureId, int penaltyId, int takingPlayerId)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<AssignPenaltyTakerCommand>(fixtureId, requestMetadata, c =>
				                                                                                                {
					                                                                                                c.GameActionId = penaltyId;
					                                                                                                c.PlayerId = takingPlayerId;
				                                                                                                });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty taking player {0}", fixtureId);
			}
		}

		/// <summary>
		/// Sets the outcome together with the moment the penalty was taken.
		/// currentPeriodGameTimeMilliseconds becomes TakenGameTime, not GameTime.
		/// </summary>
		public async Task AssignPenaltyOutcome(RequestMetadata requestMetadata, string fixtureId, int penaltyId, Games.ActionLogging.Actions.PenaltyOutcome outcome, int currentPeriodGameTimeMilliseconds)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyOutcomeCommand>(fixtureId, requestMetadata, c =>
				                                                                                                  {
					                                                                                                  c.GameActionId = penaltyId;
					                                                                                                  c.Outcome = CommandTranslator.Translate(outcome);
				                                                                                                      c.TakenGameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                                  });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty outcome {0}", fixtureId);
			}
		}
		
		/// <summary>
		/// Stores the outcome section and the location within it, reusing the shot's
		/// ShotOutcomeZone type for penalties.
		/// </summary>
		public async Task AssignPenaltyOutcomeLocation(RequestMetadata requestMetadata, string fixtureId, int penaltyId, ShotOutcomeZone section, Location locationWithinSection)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyOutcomeLocationCommand>(fixtureId, requestMetadata, c =>
				                                                                                                          {
					                                                                                                          c.GameActionId = penaltyId;
					                                                                                                          c.Section = CommandTranslator.Translate(section);
					                                                                                                          c.LocationWithinSection = CommandTranslator.Translate(locationWithinSection);
				                                                                                                          });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty section {0}", fixtureId);
			}
		}

		/// <summary>
		/// Marks the penalty identified by penaltyId to be retaken.
		/// </summary>
		public async Task RetakePenalty(RequestMetadata requestMetadata, string fixtureId, int penaltyId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<RetakePenaltyCommand>(fixtureId, requestMetadata, c => c.GameActionId = penaltyId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error retaking penalty {0}", fixtureId);
			}
		}

		/// <summary>
		/// Confirms that the penalty produced a goal.
		/// </summary>
		public async Task ConfirmPenaltyGoal(RequestMetadata requestMetadata, string fixtureId, int penaltyId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ConfirmPenaltyGoalCommand>(fixtureId, requestMetadata, c => c.GameActionId = penaltyId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error confirming penalty goal {0}", fixtureId);
			}
		}

		/// <summary>
		/// wasSaved is a plain bool here, unlike shots, where AssignShotSave also distinguishes
		/// team saves.
		/// </summary>
		public async Task AssignPenaltySave(RequestMetadata requestMetadata, string fixtureId, int penaltyId, bool wasSaved)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltySaveCommand>(fixtureId, requestMetadata, c =>
				                                                                                              {
					                                                                                              c.GameActionId = penaltyId;
					                                                                                              c.WasSaved = wasSaved;
				                                                                                              });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty save {0}", fixtureId);
			}
		}

        public async Task EditPenalty(RequestMetadata requestMetadata, string fixtureId, PenaltyContainer penaltyContainer, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, penaltyContainer, isFlaggedForReview);
        }

        public async Task InsertPenalty(RequestMetadata requestMetadata, string fixtureId, PenaltyContainer penaltyContainer, GameActionRelativePosition position, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, position, penaltyContainer, isFlaggedForReview);
        }

	    /// <summary>
	    /// Obsolete entry point with the same arguments. It forwards everything to
	    /// WaveSubstitutePlayers, whose error handling and log text then apply.
	    /// </summary>
	    [Obsolete("Use method 'WaveSubstitutePlayers'")]
		public async Task UpdatePhaseStartingPlayers(RequestMetadata requestMetadata, string fixtureId, int[] teamOnePlayers, int[] teamTwoPlayers, int teamOneGoalKeeper, int teamTwoGoalKeeper, int currentPeriodGameTimeMilliseconds)
	    {
		    await WaveSubstitutePlayers(requestMetadata, fixtureId, teamOnePlayers, teamTwoPlayers, teamOneGoalKeeper, teamTwoGoalKeeper, currentPeriodGameTimeMilliseconds);
	    }

        /// <summary>
        /// Replaces the players on the pitch for both teams in one WaveSubstitutionCommand, with
        /// each team's goalkeeper given separately. The arrays are assigned directly, without
        /// filtering, so null or duplicate ids reach the command unchanged.
        /// </summary>
        public async Task WaveSubstitutePlayers(RequestMetadata requestMetadata, string fixtureId, int[] teamOnePlayers, int[] teamTwoPlayers, int teamOneGoalKeeper, int teamTwoGoalKeeper, int currentPeriodGameTimeMilliseconds)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<WaveSubstitutionCommand>(fixtureId, requestMetadata, c =>
                {
                    c.TeamOneGoalKeeper = teamOneGoalKeeper;
                    c.TeamTwoGoalKeeper = teamTwoGoalKeeper;
                    c.TeamOnePlayers = teamOnePlayers;
                    c.TeamTwoPlayers = teamTwoPlayers;
                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error updating starting line-up {0}", fixtureId);
            }
        }

		/// <summary>
		/// Registers one player of a team going off (isOut true) or coming on (false) at the
		/// current period time.
		/// </summary>
		public async Task RecordSubstitution(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId, int playerId, bool isOut)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<RegisterSubstitutionCommand>(fixtureId, requestMetadata, c =>
				                                                                                                           {
					                                                                                                           c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                                           c.PlayerId = playerId;
					                                                                                                           c.IsOut = isOut;
					                                                                                                           c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                                           });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error recording team substitutions {0}", fixtureId);
            }
		}

		/// <summary>
		/// Adds a player to the existing substitution identified by substitutionId, with isOut
		/// choosing the side.
		/// </summary>
		public async Task SetPlayerInSubstitution(RequestMetadata requestMetadata, string fixtureId, int substitutionId, int playerId, bool isOut)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<SetPlayerInSubstitutionCommand>(fixtureId, requestMetadata, c =>
				                                                                                                    {
					                                                                                                    c.GameActionId = substitutionId;
					                                                                                                    c.PlayerId = playerId;
					                                                                                                    c.IsOut = isOut;
				                                                                                                    });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error setting player in substitution {0}", fixtureId);
			}
		}

        public async Task EditSubstitution(RequestMetadata requestMetadata, string fixtureId, SubstitutionContainer substitution, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, substitution, isFlaggedForReview);
        }

        public async Task InsertSubstitution(RequestMetadata requestMetadata, string fixtureId, SubstitutionContainer substitution, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, substitution, isFlaggedForReview);
        }

		/// <summary>
		/// Confirms several substitution actions in one command. The id array is assigned
		/// unchanged, empty or null included.
		/// </summary>
		public async Task ConfirmSubstitutions(RequestMetadata requestMetadata, string fixtureId, int[] substitutionIds)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<ConfirmSubstitutionsCommand>(fixtureId, requestMetadata, c => c.SubstitutionIds = substitutionIds);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error confirming substitution group {0}", fixtureId);
			}
		}

		/// <summary>
		/// Deletes a group of substitutions by their ids in one command.
		/// </summary>
		public async Task DeleteSubstitutions(RequestMetadata requestMetadata, string fixtureId, int[] substitutionIds)
		{
			try
			{
                await _gameLifecycleManager.SendCommand<DeleteSubstitutionsCommand>(fixtureId, requestMetadata, c => c.SubstitutionIds = substitutionIds);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error deleting substitutions {0}", fixtureId);
			}
		}

		/// <summary>
		/// Targets one player within a substitution. Whole substitutions are removed through
		/// DeleteSubstitutions.
		/// </summary>
		public async Task DeletePlayerFromSubstitution(RequestMetadata requestMetadata, string fixtureId, int substitutionId, int playerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<DeletePlayerFromSubstitutionCommand>(fixtureId, requestMetadata, c =>
				                                                                                                {
					                                                                                                c.GameActionId = substitutionId;
					                                                                                                c.PlayerId = playerId;
				                                                                                                });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex , "Error deleting substitution {0}", fixtureId);
			}
		}

		/// <summary>
		/// Records that playerId becomes the team's active goalkeeper at the current period time,
		/// sent as NewGkPlayerId.
		/// </summary>
		public async Task ChangeActiveGoalKeeper(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId, int playerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ChangeActiveGoalKeeperCommand>(fixtureId, requestMetadata, c =>
				                                                                                                    {
					                                                                                                    c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                                    c.NewGkPlayerId = playerId;
					                                                                                                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                                    });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error changing active goalkeeper {0}", fixtureId);
			}
		}

        /// <summary>
        /// Inserts a goalkeeper-change action at a relative position in the action list.
        /// </summary>
        public async Task InsertActiveGoalKeeperChange(RequestMetadata requestMetadata, string fixtureId, GoalKeeperChangeContainer goalKeeperChangeContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, goalKeeperChangeContainer, isFlaggedForReview);
        }

		/// <summary>
		/// Asks the calculator for both teams' players just before the action, then keeps one
		/// team's list and goalkeeper.
		/// </summary>
		public TeamPlayersOnPitch GetPlayersOnPitchBeforeAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamId teamId)
		{
			try
			{
				return GetTeamPlayersOnPitch(_playersOnPitchCalculator.GetPlayersOnPitchBeforeAction(fixtureId, gameActionId), teamId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error getting players on pitch before action {0}", fixtureId);
			}
			// Satisfies the compiler after the always-throwing catch, like the return in
			// GetAttackDirectionsInPhase. An empty array is used rather than null.
			return new TeamPlayersOnPitch { PlayersOnPitch = Array.Empty<int>() };
		}

		/// <summary>
		/// Same as the before-action query, but for the line-up just after the action.
		/// </summary>
		public TeamPlayersOnPitch GetPlayersOnPitchAfterAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamId teamId)
		{
			try
			{
				return GetTeamPlayersOnPitch(_playersOnPitchCalculator.GetPlayersOnPitchAfterAction(fixtureId, gameActionId), teamId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error getting players on pitch after action {0}", fixtureId);
			}
			return new TeamPlayersOnPitch { PlayersOnPitch = Array.Empty<int>() };
		}

		/// <summary>
		/// Picks one side of the calculator result. Any teamId other than TeamOne, including None,
		/// selects team two: TeamId.None returns TeamTwoPlayers and TeamTwoGoalkeeper.
		/// </summary>
		private static TeamPlayersOnPitch GetTeamPlayersOnPitch(Football.Aggregators.PlayersOnPitchCalculator.Model.PlayersOnPitch playersOnPitch, TeamId teamId)
		{
			return new TeamPlayersOnPitch
				   {
					   PlayersOnPitch = teamId == TeamId.TeamOne ? playersOnPitch.TeamOnePlayers : playersOnPitch.TeamTwoPlayers,
					   ActiveGoalKeeper = teamId == TeamId.TeamOne ? playersOnPitch.TeamOneGoalkeeper : playersOnPitch.TeamTwoGoalkeeper
				   };
		}

		/// <summary>
		/// Red card for a team at the current period time. Milliseconds() converts here because
		/// AwardCard takes a TimeSpan; 1800000 becomes 30 minutes.
		/// </summary>
		public async Task AwardRedCard(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId team)
		{
			try
			{
				await AwardCard(requestMetadata, fixtureId, currentPeriodGameTimeMilliseconds.Milliseconds(), team, CardType.Red, causedByActionId: null, startedFromVarId: null);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error awarding a red card {0}", fixtureId);
			}
		}

	    /// <summary>
	    /// Red card started by a VAR review, passed as startedFromVarId, with no causing action.
	    /// </summary>
	    public async Task AwardRedCardFromVar(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId team, int varId)
	    {
	        try
	        {
	            await AwardCard(requestMetadata, fixtureId, currentPeriodGameTimeMilliseconds.Milliseconds(), team, CardType.Red, causedByActionId: null, startedFromVarId: varId);
	        }
	        catch (Exception ex)
	        {
	            LogAndRethrowFailure(ex, "Error awarding a red card {0}", fixtureId);
	        }
        }

		/// <summary>
		/// Yellow-card counterpart of AwardRedCard, with no causing action and no VAR link.
		/// </summary>
		public async Task AwardYellowCard(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId team)
		{
			try
			{
				await AwardCard(requestMetadata, fixtureId, currentPeriodGameTimeMilliseconds.Milliseconds(), team, CardType.Yellow, causedByActionId: null, startedFromVarId: null);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error awarding a yellow card {0}", fixtureId);
			}
		}

		/// <summary>
		/// Card linked to another action, effectActionId. The time is sent as TimeSpan.Zero and the
		/// team as TeamId.None, so only the link and the translated card type carry information.
		/// </summary>
		public async Task AwardCardCausingAction(RequestMetadata requestMetadata, string fixtureId, Games.ActionLogging.Actions.CardType cardType, int effectActionId)
		{
			try
			{
				await AwardCard(requestMetadata, fixtureId, TimeSpan.Zero, TeamId.None, CommandTranslator.Translate(cardType), causedByActionId: effectActionId, startedFromVarId: null);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error awarding a card from another action {0}", fixtureId);
			}
		}

		/// <summary>
		/// Shared body for all card awards. It has no try block of its own; each caller wraps it,
		/// so failures are logged with that caller's message. Its CardType is the domain events
		/// enum from the using alias, whereas AssignCardType takes the client enum.
		/// </summary>
		private async Task AwardCard(RequestMetadata requestMetadata, string fixtureId, TimeSpan gameTime, TeamId team, CardType cardType, int? causedByActionId, int? startedFromVarId)
		{
            await _gameLifecycleManager.SendCommand<AwardCardCommand>(fixtureId, requestMetadata, c =>
                                                                                                  {
                                                                                                      c.GameTime = gameTime;
                                                                                                      c.CardType = cardType;
                                                                                                      c.TeamId = CommandTranslator.Translate(team);
                                                                                                      c.EffectActionId = causedByActionId;
                                                                                                      c.StartedBecauseOfVarId = startedFromVarId;
                                                                                                  });
		}

		/// <summary>
		/// Changes the card type of an existing booking; the client CardType is translated to the
		/// domain enum.
		/// </summary>
		public async Task AssignCardType(RequestMetadata requestMetadata, string fixtureId, int bookingId, Games.ActionLogging.Actions.CardType cardType)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignCardTypeCommand>(fixtureId, requestMetadata, c =>
				                                                                                            {
					                                                                                            c.GameActionId = bookingId;
					                                                                                            c.CardType = CommandTranslator.Translate(cardType);
				                                                                                            });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error awarding a red card {0}", fixtureId);
			}
		}

		/// <summary>
		/// Assigns a booking to a team member. The id goes into TeamMemberId rather than a PlayerId
		/// field.
		/// </summary>
		public async Task AllocateCardToTeamMember(RequestMetadata requestMetadata, string fixtureId, int bookingId, int teamMemberId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AllocateCardToTeamMemberCommand>(fixtureId, requestMetadata, c =>
				                                                                                                     {
					                                                                                                     c.GameActionId = bookingId;
					                                                                                                     c.TeamMemberId = teamMemberId;
				                                                                                                     });
			}
			catch(Exception ex)
			{
				LogAndRethrowFailure(ex, "Error allocating card to team member {0}", fixtureId);
			}
		}

		/// <summary>
		/// Sets the reason for the booking identified by bookingId, translated from the client
		/// BookingReason.
		/// </summary>
		public async Task AssignBookingReason(RequestMetadata requestMetadata, string fixtureId, int bookingId, BookingReason reason)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignBookingReasonCommand>(fixtureId, requestMetadata,
					c =>
					{
						c.GameActionId = bookingId;
						c.Reason = CommandTranslator.Translate(reason);
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning booking reason {0}", fixtureId);
			}
		}

		//cards

		public async Task EditCardBooking(RequestMetadata requestMetadata, string fixtureId, BookingContainer bookingContainer, bool isFlaggedForReview)
		{
            // Booking edits go through EditGameAction like the other container-based edits.
            await EditGameAction(requestMetadata, fixtureId, bookingContainer, isFlaggedForReview);
		}

		public async Task InsertBooking(RequestMetadata requestMetadata, string fixtureId, BookingContainer bookingContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
		{
		    await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, bookingContainer, isFlaggedForReview);
		}

		/// <summary>
		/// Free kick caused by another action, linked through CausedByActionId on the same
		/// AddFreeKickCommand used by AddFreeKick.
		/// </summary>
		public async Task AwardFreeKickFromAction(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId team, int actionId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddFreeKickCommand>(fixtureId, requestMetadata, c =>
				                                                                                        {
					                                                                                        c.TeamId = CommandTranslator.Translate(team);
					                                                                                        c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
					                                                                                        c.CausedByActionId = actionId;
				                                                                                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error awarding a free kick from action {0}", fixtureId);
			}
		}

		/// <summary>
		/// Penalty caused by another action: the same AddPenaltyCommand as AddPenalty, with
		/// CausedByActionId set.
		/// </summary>
		public async Task AwardPenaltyFromAction(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId team, int actionId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddPenaltyCommand>(fixtureId, requestMetadata, c =>
				                                                                                        {
					                                                                                        c.TeamId = CommandTranslator.Translate(team);
					                                                                                        c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
                                                                                                            c.CausedByActionId = actionId;
				                                                                                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error awarding a penalty from action {0}", fixtureId);
			}
		}
		
		//injury
		public async Task RecordInjury(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId, bool isOffPitch = false)
		{
			// Records an injury for a team at the current period time. isOffPitch defaults to
			// false when the client omits it.
			try
			{
				await _gameLifecycleManager.SendCommand<AddInjuryCommand>(fixtureId, requestMetadata, c =>
				                                                                                           {
					                                                                                           c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
					                                                                                           c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                           c.IsOffPitch = isOffPitch;
				                                                                                           });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error recording player injury {0}", fixtureId);
			}
		}

		/// <summary>
		/// Assigns an existing injury to a player.
		/// </summary>
		public async Task AllocateInjuryToPlayer(RequestMetadata requestMetadata, string fixtureId, int injuryId, int playerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AllocateInjuryToPlayerCommand>(fixtureId, requestMetadata, c =>
				                                                                                                   {
					                                                                                                   c.GameActionId = injuryId;
					                                                                                                   c.PlayerId = playerId;
				                                                                                                   });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error allocating player to injury {0}", fixtureId);
			}
		}

		/// <summary>
		/// Records a player's recovery at the current period time. Team and player are both sent.
		/// </summary>
		public async Task RecoverPlayerFromInjury(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, int playerId, TeamId teamId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<RecoverPlayerFromInjuryCommand>(fixtureId, requestMetadata, c =>
				                                                                                                      {
					                                                                                                      c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                                      c.PlayerId = playerId;
					                                                                                                      c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                                      });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error recovering player from injury {0}", fixtureId);
			}
		}

		//recoveries
		public async Task EditRecovery(RequestMetadata requestMetadata, string fixtureId, RecoveryContainer recoveryContainer, bool isFlaggedForReview)
		{
            // Recovery edits use the same factory-based edit path as the other action containers.
            await EditGameAction(requestMetadata, fixtureId, recoveryContainer, isFlaggedForReview);
		}

		public async Task InsertRecovery(RequestMetadata requestMetadata, string fixtureId, RecoveryContainer recoveryContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
		{
		    await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, recoveryContainer, isFlaggedForReview);
		}

		//injuries
		public async Task EditInjury(RequestMetadata requestMetadata, string fixtureId, InjuryContainer injuryContainer, bool isFlaggedForReview)
		{
            // Injury edits are rebuilt from the whole container by EditGameAction.
            await EditGameAction(requestMetadata, fixtureId, injuryContainer, isFlaggedForReview);
		}

		public async Task InsertInjury(RequestMetadata requestMetadata, string fixtureId, InjuryContainer injuryContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
		{
		    await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, injuryContainer, isFlaggedForReview);
		}

		//corners
		public async Task AddCorner(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamMakingCorner)
		{
			// Adds a corner for the team taking it at the current period time.
			try
			{
				await _gameLifecycleManager.SendCommand<AddCornerCommand>(fixtureId, requestMetadata, c =>
				                                                                                      {
					                                                                                      c.TeamId = CommandTranslator.Translate(teamMakingCorner);
					                                                                                      c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                      });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex,"Error adding a corner {0}", fixtureId);
			}
		}

		/// <summary>
		/// Stores which pitch corner the corner was taken from, expressed as a Location.
		/// </summary>
		public async Task AssignPitchCorner(RequestMetadata requestMetadata, string fixtureId, int cornerId, Location pitchCorner)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPitchCornerCommand>(fixtureId, requestMetadata, c =>
				                                                                                              {
					                                                                                              c.PitchLocation = CommandTranslator.Translate(pitchCorner);
					                                                                                              c.GameActionId = cornerId;
				                                                                                              });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning pitch corner to a corner {0}",fixtureId);
			}
		}

        public async Task EditCorner(RequestMetadata requestMetadata, string fixtureId, CornerContainer cornerContainer, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, cornerContainer, isFlaggedForReview);
        }

        public async Task InsertCorner(RequestMetadata requestMetadata, string fixtureId, CornerContainer cornerContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, cornerContainer, isFlaggedForReview);
        }

		//throw ins

		public async Task AddThrowIn(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamMakingThrowIn)
		{
			// Adds a throw-in for the team taking it at the current period time.
			try
			{
				await _gameLifecycleManager.SendCommand<AddThrowInCommand>(fixtureId, requestMetadata, c =>
				                                                                                        {
					                                                                                        c.TeamId = CommandTranslator.Translate(teamMakingThrowIn);
					                                                                                        c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding a throw in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Stores where the throw-in was taken, translated into ThrowInLocation.
		/// </summary>
		public async Task AssignThrowInPitchLocation(RequestMetadata requestMetadata, string fixtureId, int throwInId, Location location)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignThrowInLocationCommand>(fixtureId, requestMetadata, c =>
				                                                                                                    {
					                                                                                                    c.GameActionId = throwInId;
					                                                                                                    c.ThrowInLocation = CommandTranslator.Translate(location);
				                                                                                                    });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning throw in pitch location {0}", fixtureId);
			}
		}

        public async Task EditThrowIn(RequestMetadata requestMetadata, string fixtureId, ThrowInContainer throwInContainer, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, throwInContainer, isFlaggedForReview);
        }

        public async Task InsertThrowIn(RequestMetadata requestMetadata, string fixtureId, ThrowInContainer throwInContainer, GameActionRelativePosition position, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, position, throwInContainer, isFlaggedForReview);
        }

		/// <summary>
		/// Free kick without a linked cause; AwardFreeKickFromAction is the linked form.
		/// </summary>
		public async Task AddFreeKick(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamMakingFreeKick)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddFreeKickCommand>(fixtureId, requestMetadata, c =>
				                                                                                        {
					                                                                                        c.TeamId = CommandTranslator.Translate(teamMakingFreeKick);
					                                                                                        c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding free kick in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Stores the pitch location of the free kick identified by freeKickId.
		/// </summary>
		public async Task AssignFreeKickPitchLocation(RequestMetadata requestMetadata, string fixtureId, int freeKickId, Location pitchLocation)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignFreeKickPitchLocationCommand>(fixtureId, requestMetadata, c =>
				                                                                                                        {
					                                                                                                        c.PitchLocation = CommandTranslator.Translate(pitchLocation);
					                                                                                                        c.GameActionId = freeKickId;
				                                                                                                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning free kick pitch location {0}", fixtureId);
			}
		}

		/// <summary>
		/// Sets why the free kick was given, translated from the client enum.
		/// </summary>
		public async Task AssignFreeKickReason(RequestMetadata requestMetadata, string fixtureId, int freeKickId, FreeKickReason reason)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignFreeKickReasonCommand>(fixtureId, requestMetadata, c =>
				                                                                                                  {
					                                                                                                  c.Reason = CommandTranslator.Translate(reason);
					                                                                                                  c.GameActionId = freeKickId;
				                                                                                                  });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning free kick reason {0}", fixtureId);
			}
		}

		/// <summary>
		/// Assigns the player who committed the foul. The id is a plain int, so it cannot be
		/// cleared here.
		/// </summary>
		public async Task AssignFreeKickCommittedPlayer(RequestMetadata requestMetadata, string fixtureId, int freeKickId, int playerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignFreeKickCommittedPlayerCommand>(fixtureId, requestMetadata, c =>
				                                                                                                          {
					                                                                                                          c.PlayerId = playerId;
					                                                                                                          c.GameActionId = freeKickId;
				                                                                                                          });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning free kick committed player {0}", fixtureId);
			}
		}

		/// <summary>
		/// Assigns the player who suffered the foul. The id is nullable, so it can be sent as null,
		/// unlike the committing player.
		/// </summary>
		public async Task AssignFreeKickSufferedPlayer(RequestMetadata requestMetadata, string fixtureId, int freeKickId, int? playerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignFreeKickSufferedPlayerCommand>(fixtureId, requestMetadata, c =>
				                                                                                                          {
					                                                                                                          c.PlayerId = playerId;
					                                                                                                          c.GameActionId = freeKickId;
				                                                                                                          });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning free kick suffered player {0}", fixtureId);
			}
		}

		/// <summary>
		/// Free-kick edits go through the shared edit path.
		/// </summary>
		public async Task EditFreeKick(RequestMetadata requestMetadata, string fixtureId, FreeKickContainer freeKickContainer, bool isFlaggedForReview)
		{
            await EditGameAction(requestMetadata, fixtureId, freeKickContainer, isFlaggedForReview);
		}

        public async Task InsertFreeKick(RequestMetadata requestMetadata, string fixtureId, FreeKickContainer freeKickContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, freeKickContainer, isFlaggedForReview);
        }

		/// <summary>
		/// Adds a goal kick for the team taking it at the current period time.
		/// </summary>
		public async Task AddGoalKick(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, TeamId teamId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddGoalKickCommand>(fixtureId, requestMetadata, c =>
				                                                                                        {
					                                                                                        c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                        c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
				                                                                                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding goal kick in {0}", fixtureId);
			}
		}

        public async Task EditGoalKick(RequestMetadata requestMetadata, string fixtureId, GoalKickContainer goalKickContainer, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, goalKickContainer, isFlaggedForReview);
        }

        public async Task InsertGoalKick(RequestMetadata requestMetadata, string fixtureId, GoalKickContainer goalGoalKickContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, goalGoalKickContainer, isFlaggedForReview);
        }

		/// <summary>
		/// Sets the penalty shootout takers and goalkeepers for both teams in one action object.
		/// </summary>
		public async Task ChangePlayersForPenaltyShootout(RequestMetadata requestMetadata, string fixtureId, int[] teamOneTakers, int[] teamTwoTakers, int teamOneGoalKeeper, int teamTwoGoalKeeper)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ChangePlayersForPenaltyShootoutCommand>(fixtureId, requestMetadata, c =>
				                                                                                                            {
					                                                                                                            // The arrays are placed on the action without
					                                                                                                            // copying, in the order the client sent them.
					                                                                                                            c.PenaltyShootoutPlayersChangeAction = new PenaltyShootoutPlayersChangeAction
					                                                                                                                                                  {
						                                                                                                                                                  TeamOneTakers = teamOneTakers,
						                                                                                                                                                  TeamTwoTakers = teamTwoTakers,
						                                                                                                                                                  TeamOneGoalkeeper = teamOneGoalKeeper,
						                                                                                                                                                  TeamTwoGoalkeeper = teamTwoGoalKeeper
					                                                                                                                                                  };
				                                                                                                            });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error changing players for penalty shootout {0}", fixtureId);
			}
		}

        public async Task EditPenaltyShootoutPlayersChange(RequestMetadata requestMetadata, string fixtureId, PenaltyShootoutPlayersChangeContainer penaltyShootoutPlayersChangeContainer, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, penaltyShootoutPlayersChangeContainer, isFlaggedForReview);
        }

		/// <summary>
		/// Adds one shootout kick by a given taker for a team. No game time is sent, unlike in-play
		/// actions.
		/// </summary>
		public async Task AddPenaltyShootoutKick(RequestMetadata requestMetadata, string fixtureId, TeamId teamId, int penaltyTakerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddPenaltyShootoutCommand>(fixtureId, requestMetadata, c =>
				                                                                                               {
					                                                                                               c.TeamId = CommandTranslator.Translate(teamId);
					                                                                                               c.PlayerId = penaltyTakerId;
				                                                                                               });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding penalty shootout kick in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Same shootout kick, additionally linked to the VAR review that caused it.
		/// </summary>
		public async Task AddPenaltyShootoutKickBecauseOfVar(RequestMetadata requestMetadata, string fixtureId, TeamId teamId, int penaltyTakerId, int varId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AddPenaltyShootoutCommand>(fixtureId, requestMetadata, c =>
					{
						c.TeamId = CommandTranslator.Translate(teamId);
						c.PlayerId = penaltyTakerId;
						c.StartedBecauseOfVarId = varId;
					});
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error adding penalty shootout kick in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Sets the outcome of a shootout kick, using the same client PenaltyOutcome type as
		/// in-play penalties.
		/// </summary>
		public async Task AssignPenaltyShootoutKickOutcome(RequestMetadata requestMetadata, string fixtureId, int penaltyShootoutKickId, Games.ActionLogging.Actions.PenaltyOutcome outcome)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyShootoutOutcomeCommand>(fixtureId, requestMetadata, c =>
				                                                                                                          {
					                                                                                                          c.Outcome = CommandTranslator.Translate(outcome);
					                                                                                                          c.GameActionId = penaltyShootoutKickId;
				                                                                                                          });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty shootout kick outcome in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Confirms that a shootout kick was scored.
		/// </summary>
		public async Task ConfirmPenaltyShootoutGoal(RequestMetadata requestMetadata, string fixtureId, int penaltyShootoutKickId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ConfirmPenaltyShootoutGoalCommand>(fixtureId, requestMetadata,
					c => c.GameActionId = penaltyShootoutKickId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error confirming penalty shootout goal in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Stores the outcome section and the location within it for a shootout kick.
		/// </summary>
		public async Task AssignPenaltyShootoutKickOutcomeLocation(RequestMetadata requestMetadata, string fixtureId, int penaltyShootoutKickId, ShotOutcomeZone section, Location locationWithinSection)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyShootoutOutcomeLocationCommand>(fixtureId, requestMetadata, c =>
				                                                                                                                 {
					                                                                                                                 c.GameActionId = penaltyShootoutKickId;
					                                                                                                                 c.Section = CommandTranslator.Translate(section);
					                                                                                                                 c.LocationWithinSection = CommandTranslator.Translate(locationWithinSection);
				                                                                                                                 });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty shootout kick outcome location in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Marks a shootout kick for retaking.
		/// </summary>
		public async Task RetakePenaltyShootoutKick(RequestMetadata requestMetadata, string fixtureId, int penaltyShootoutKickId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<RetakePenaltyShootoutCommand>(fixtureId, requestMetadata,c => c.GameActionId = penaltyShootoutKickId);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error retaking penalty shootout kick in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Records whether a shootout kick was saved; as with in-play penalties, this is a plain
		/// bool.
		/// </summary>
		public async Task AssignPenaltyShootoutKickSave(RequestMetadata requestMetadata, string fixtureId, int penaltyShootoutKickId, bool wasSaved)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyShootoutSaveCommand>(fixtureId, requestMetadata, c =>
				                                                                                                      {
					                                                                                                      c.GameActionId = penaltyShootoutKickId;
					                                                                                                      c.WasSaved = wasSaved;
				                                                                                                      });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty shootout kick save in {0}", fixtureId);
			}
		}

		/// <summary>
		/// Changes the taker of an existing shootout kick.
		/// </summary>
		public async Task AssignPenaltyShootoutKickTaker(RequestMetadata requestMetadata, string fixtureId, int penaltyShootoutKickId, int penaltyTakerId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<AssignPenaltyShootoutTakerCommand>(fixtureId, requestMetadata, c =>
				                                                                                                       {
					                                                                                                       c.GameActionId = penaltyShootoutKickId;
					                                                                                                       c.PlayerId = penaltyTakerId;
				                                                                                                       });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error assigning penalty shootout kick taker in {0}", fixtureId);
			}
		}

        public async Task EditPenaltyShootoutKick(RequestMetadata requestMetadata, string fixtureId, PenaltyShootoutContainer penaltyShootoutContainer, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, penaltyShootoutContainer, isFlaggedForReview);
        }

        public async Task InsertPenaltyShootoutKick(RequestMetadata requestMetadata, string fixtureId, PenaltyShootoutContainer penaltyShootoutContainer, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, penaltyShootoutContainer, isFlaggedForReview);
        }

        /// <summary>
        /// Records the restart after a scoring action, linked through ScoringActionId at the
        /// current period time.
        /// </summary>
        public async Task KickOffGameAfterScoring(RequestMetadata requestMetadata, string fixtureId, int scoringActionId, int currentPeriodGameTimeMilliseconds)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<KickOffGameAfterScoringCommand>(fixtureId, requestMetadata, c =>
                {
                    c.ScoringActionId = scoringActionId;
                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error kicking of the game after goal {0}", fixtureId);
            }
        }

        public async Task EditKickOffAfterScoring(RequestMetadata requestMetadata, string fixtureId, KickOffAfterScoringContainer container, bool isFlaggedForReview)
        {
            await EditGameAction(requestMetadata, fixtureId, container, isFlaggedForReview);
        }

        public async Task InsertKickOffAfterScoring(RequestMetadata requestMetadata, string fixtureId, KickOffAfterScoringContainer container, GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
        {
            await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, container, isFlaggedForReview);
        }

        /// <summary>
        /// Marks a pending action as taken at the current period time and records where the ball
        /// landed. The time is stored as TakenGameTime.
        /// </summary>
        public async Task GameActionTaken(RequestMetadata requestMetadata, string fixtureId, int gameActionId, int currentPeriodGameTimeMilliseconds, Location ballLandingLocation)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<GameActionTakenCommand>(fixtureId, requestMetadata, c =>
                {
                    c.GameActionId = gameActionId;
                    c.TakenGameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
                    c.BallLandingLocation = CommandTranslator.Translate(ballLandingLocation);
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error game action taken in {0}", fixtureId);
            }
        }

        /// <summary>
        /// Puts an action on hold; ResumeGameActionOnHold undoes it for the same id.
        /// </summary>
        public async Task PutGameActionOnHold(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<PutGameActionOnHoldCommand>(fixtureId, requestMetadata, c => c.GameActionId = gameActionId);
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error taking game action on hold {0}", fixtureId);
            }
        }

        public async Task ResumeGameActionOnHold(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<ResumeGameActionOnHoldCommand>(fixtureId, requestMetadata, c => c.GameActionId = gameActionId);
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error resuming game action on hold {0}", fixtureId);
            }
        }

        /// <summary>
        /// Starts a VAR review at the current period time. What is being reviewed is set afterwards
        /// through AssignVarToAction.
        /// </summary>
        public async Task AddVar(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds)
	    {
	        try
	        {
	            await _gameLifecycleManager.SendCommand<AddVarCommand>(fixtureId, requestMetadata, c =>
	            {
	                c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
	            });
	        }
	        catch (Exception ex)
	        {
	            LogAndRethrowFailure(ex, "Error adding VAR {0}", fixtureId);
	        }
	    }

        public async Task EditVar(RequestMetadata requestMetadata, string fixtureId, VarContainer varContainer, bool isFlaggedForReview)
	    {
	        await EditGameAction(requestMetadata, fixtureId, varContainer, isFlaggedForReview);
        }

        public async Task InsertVar(RequestMetadata requestMetadata, string fixtureId, VarContainer varContainer, 
	        GameActionRelativePosition gameActionRelativePosition, bool isFlaggedForReview)
	    {
	        await InsertGameAction(requestMetadata, fixtureId, gameActionRelativePosition, varContainer, isFlaggedForReview);
        }

        /// <summary>
        /// Links a VAR review, gameActionId, to the action under review, assignedGameActionId.
        /// </summary>
        public async Task AssignVarToAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId, int assignedGameActionId)
		{
		    try
		    {
		        await _gameLifecycleManager.SendCommand<AssignVarCommand>(fixtureId, requestMetadata, c =>
		        {
		            c.GameActionId = gameActionId;
		            c.ActionUnderReviewId = assignedGameActionId;
		        });
		    }
		    catch (Exception ex)
		    {
		        LogAndRethrowFailure(ex, "Error adding video assistant referee {0}", fixtureId);
		    }
        }

		/// <summary>
		/// Sets the outcome of a VAR review, translated from the client enum.
		/// </summary>
		public async Task AssignVideoAssistantRefereeOutcome(RequestMetadata requestMetadata, string fixtureId, int gameActionId, VarOutcome outcome)
		{
		    try
		    {
		        await _gameLifecycleManager.SendCommand<AssignVarOutcomeCommand>(fixtureId, requestMetadata,
		        c =>
		        {
		            c.GameActionId = gameActionId;
		            c.Outcome = CommandTranslator.Translate(outcome);
		        });
		    }
		    catch (Exception ex)
		    {
		        LogAndRethrowFailure(ex, "Error assigning video assistant referee outcome {0}", fixtureId);
		    }
		}

		/// <summary>
		/// Sets the reason for a VAR review.
		/// </summary>
		public async Task AssignVideoAssistantRefereeReason(RequestMetadata requestMetadata, string fixtureId, int gameActionId, VarReason reason)
		{
		    try
		    {
		        await _gameLifecycleManager.SendCommand<AssignVarReasonCommand>(fixtureId, requestMetadata, 
                c =>
		        {
		            c.GameActionId = gameActionId;
		            c.Reason = CommandTranslator.Translate(reason);
		        });
		    }
		    catch (Exception ex)
		    {
		        LogAndRethrowFailure(ex, "Error assigning video assistant referee reason {0}", fixtureId);
		    }
		}

        /// <summary>
        /// Assigns the team involved in a VAR review.
        /// </summary>
        public async Task AssignVideoAssistantRefereeTeam(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamId teamId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<AssignVarTeamCommand>(fixtureId, requestMetadata,
                c =>
                {
                    c.GameActionId = gameActionId;
                    c.TeamId = CommandTranslator.Translate(teamId);
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error assigning video assistant referee reason {0}", fixtureId);
            }
        }

        /// <summary>
        /// VAR reviews are deleted with the generic DeleteGameActionCommand, the same command
        /// DeleteGameAction sends.
        /// </summary>
        public async Task DeleteVideoAssistantReferee(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
	    {
	        try
	        {
	            await _gameLifecycleManager.SendCommand<DeleteGameActionCommand>(fixtureId, requestMetadata,
	            c =>
	            {
	                c.GameActionId = gameActionId;
	            });
	        }
	        catch (Exception ex)
	        {
	            LogAndRethrowFailure(ex, "Error deleting video assistant referee {0}", fixtureId);
	        }
        }

        /// <summary>
        /// Swaps the teams' attack directions. The phase time is optional, and null stays null on
        /// PhaseTime.
        /// </summary>
        public async Task SwitchAttackDirectionSides(RequestMetadata requestMetadata, string fixtureId, int? currentPeriodGameTimeMilliseconds)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<SwitchAttackDirectionCommand>(fixtureId, requestMetadata,
                    c =>
                    {
                        c.PhaseTime = currentPeriodGameTimeMilliseconds?.Milliseconds();
                    });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error changing attack direction {0}", fixtureId);
            }
        }

        /// <summary>
        /// Shared by the container-based Edit methods. The factory builds the edit command from the
        /// container, the review flag is set on it, and the whole command is sent.
        /// </summary>
        private async Task EditGameAction(RequestMetadata requestMetadata, string fixtureId, ActionContainer actionContainer, bool flagForReview)
		{
			try
			{
				var editCommand = Translators.EditCommandFactory.CreateCommand(actionContainer);
                editCommand.IsFlaggedForReview = flagForReview;
				// Runs after the factory, so Id, fixture, correlation and timestamp come from this
				// request, whatever the container held.
				SetCommandMetadata(editCommand, fixtureId, requestMetadata);
				await _gameLifecycleManager.SendCommand(editCommand);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error occurred during trying to save game action edits.");
			}
		}

		/// <summary>
		/// Insert counterpart of EditGameAction. It also sets where, relative to existing actions,
		/// the new action goes.
		/// </summary>
		private async Task InsertGameAction(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePosition gameActionRelativePosition, ActionContainer actionContainer, bool flagForReview)
		{
			try
			{
				var insertCommand = Translators.InsertCommandFactory.CreateCommand(actionContainer);
				insertCommand.IsFlaggedForReview = flagForReview;
				// The client position type is translated before metadata is set; either step
				// failing is reported as an insert failure.
				insertCommand.GameActionRelativePosition = CommandTranslator.Translate(gameActionRelativePosition);
				SetCommandMetadata(insertCommand, fixtureId, requestMetadata);
				await _gameLifecycleManager.SendCommand(insertCommand);
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error occurred during trying to insert game action.");
			}
		}

		/// <summary>
		/// Fills the envelope of commands built by hand. Each call makes a new Guid, so two
		/// commands from one request get distinct Ids but share CorrelationId and TimeStampUtc.
		/// </summary>
		private void SetCommandMetadata(FootballCommandBase command, string fixtureId, RequestMetadata metadata)
		{
		    command.Id = Guid.NewGuid();
		    command.FixtureId = fixtureId;
		    command.CorrelationId = metadata.CorrelationId;
		    command.TimeStampUtc = metadata.TimeStampUtc;
		}

        /// <summary>
        /// Flags an existing action for review by id, separately from the flag carried on edits and
        /// inserts.
        /// </summary>
        public async Task FlagForReview(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<FlagForReviewCommand>(fixtureId, requestMetadata, c => c.GameActionId = gameActionId);
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error flagging game action {0}", fixtureId);
            }
        }

        /// <summary>
        /// Deletes any game action by id with the generic delete command.
        /// </summary>
        public async Task DeleteGameAction(RequestMetadata requestMetadata, string fixtureId, int actionId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<DeleteGameActionCommand>(fixtureId, requestMetadata, c => c.GameActionId = actionId);
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error deleting game action {0}", fixtureId);
            }
        }

        /// <summary>
        /// Moves a set of actions next to a target action. The translated direction decides on
        /// which side of TargetId they land, and the id array is assigned unchanged.
        /// </summary>
        public async Task MoveGameActions(RequestMetadata requestMetadata, string fixtureId, int[] actionIdsToMove, int actionIdToMoveAfter, RelativeOrder direction)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<MoveGameActionsCommand>(fixtureId, requestMetadata, c =>
                {
                    c.GameActionIdsToMove = actionIdsToMove;
                    c.TargetId = actionIdToMoveAfter;
                    c.Direction = CommandTranslator.Translate(direction);
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error moving game actions {0}", fixtureId);
            }
        }

        /// <summary>
        /// Delays the start of the game with a reason and a length; for example, 900000 ms becomes
        /// a 15-minute Delay.
        /// </summary>
        public async Task DelayGameStart(RequestMetadata requestMetadata, string fixtureId, GameDelayReason reason, int delayInMilliseconds)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<DelayGameCommand>(fixtureId, requestMetadata, c =>
                {
                    c.Reason = CommandTranslator.Translate(reason);
                    c.Delay = delayInMilliseconds.Milliseconds();
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error delaying game {0}", fixtureId);
            }
        }

        /// <summary>
        /// Cancels a start delay; no payload beyond fixture and metadata.
        /// </summary>
        public async Task CancelGameStartDelay(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<CancelGameDelayCommand>(fixtureId, requestMetadata);
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error canceling game delay {0}", fixtureId);
            }
        }

        /// <summary>
        /// Interrupts play at the current period time with a reason and an expected delay.
        /// </summary>
        public async Task InterruptGame(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, GameInterruptReason reason, int delayInMilliseconds)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<InterruptGameCommand>(fixtureId, requestMetadata, c =>
                {
                    c.Reason = CommandTranslator.Translate(reason);
                    c.Delay = delayInMilliseconds.Milliseconds();
                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error interrupting game {0}", fixtureId);
            }
        }

        public async Task CancelGameInterruption(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<CancelGameInterruptionCommand>(fixtureId, requestMetadata);
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error canceling interrupted game {0}", fixtureId);
            }
        }

        /// <summary>
        /// Abandons the game. The type is translated, while the free-text reason is passed
        /// unchanged.
        /// </summary>
        public async Task AbandonGame(RequestMetadata requestMetadata, string fixtureId, int currentPeriodGameTimeMilliseconds, GameAbandonType type, string reason)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<AbandonGameCommand>(fixtureId, requestMetadata, c =>
                {
                    c.GameTime = currentPeriodGameTimeMilliseconds.Milliseconds();
                    c.Type = CommandTranslator.Translate(type);
                    c.Reason = reason;
                });
            }
            catch (Exception ex)
            {
                LogAndRethrowFailure(ex, "Error abandoning game {0}", fixtureId);
            }
        }

        /// <summary>
        /// Changes the capture status of one stats type; only the translated stats type is sent.
        /// Errors use a formatted resource message naming the stats type instead of
        /// LogAndRethrowFailure.
        /// </summary>
        public async Task ChangeStatsCaptureStatus(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, StatsType statsType)
        {
            try
            {
                await _gameLifecycleManager.SendCommand<ChangeStatsCaptureStatusCommand>(fixtureId, requestMetadata,
                    c => { c.ChangedCaptureStatus = CommandTranslator.Translate(statsType); });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error updating stats capture status. Fixture {0}.", fixtureId);
                throw HubHelper.Failure(string.Format(Resources.GameHub_ChangeStatsCaptureStatus_Couldn_t_change__0__capture_status, statsType), ex);
            }
        }

		/// <summary>
		/// Toggles an action risk at the given period time, with the team chosen by risk type.
		/// </summary>
		public async Task ToggleActionRisk(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, ActionRiskType actionRiskType, TeamId teamId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ToggleActionRiskCommand>(fixtureId, requestMetadata, c =>
				                                                                                            {
					                                                                                            c.RiskType = CommandTranslator.Translate(actionRiskType);
					                                                                                            // Card risks carry no team, goal risks carry the
					                                                                                            // opponent of teamId as in AddGoal, and other risks
					                                                                                            // use teamId. Example: Goal with TeamOne sends
					                                                                                            // TeamOne.Opponent(), while CardRed with TeamOne
					                                                                                            // sends None.
					                                                                                            c.TeamId = CommandTranslator.Translate(actionRiskType switch
					                                                                                            {
						                                                                                            ActionRiskType.CardRed => TeamId.None,
						                                                                                            ActionRiskType.CardYellow => TeamId.None,
						                                                                                            ActionRiskType.Goal => teamId.Opponent(),
						                                                                                            _ => teamId
														                                                        });
					                                                        c.GameTime = periodTimeInMilliseconds.Milliseconds();
                                                                        });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error updating stats capture status. Fixture {0}.", fixtureId);
			}
		}

		/// <summary>
		/// Toggles the VAR risk at the current period time, with no team.
		/// </summary>
		public async Task ToggleVarRisk(RequestMetadata requestMetadata, string fixtureId, int currentPeriodTimeInMilliseconds)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ToggleVarRiskCommand>(fixtureId, requestMetadata, c => c.GameTime = currentPeriodTimeInMilliseconds.Milliseconds());
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error toggling var risk. Fixture {0}.", fixtureId);
			}
		}

		/// <summary>
		/// Sets a VAR risk state for a team at the current period time.
		/// </summary>
		public async Task ChangeVarRiskState(RequestMetadata requestMetadata, string fixtureId, int currentPeriodTimeInMilliseconds, VarRiskType varRiskType, TeamId teamId)
		{
			try
			{
				await _gameLifecycleManager.SendCommand<ChangeVarRiskStateCommand>(fixtureId, requestMetadata,
				                                    c =>
				                                    {
					                                    c.VarRiskType = CommandTranslator.Translate(varRiskType);
					                                    c.TeamId = CommandTranslator.Translate(teamId);
					                                    c.GameTime = currentPeriodTimeInMilliseconds.Milliseconds();
                                                    });
			}
			catch (Exception ex)
			{
				LogAndRethrowFailure(ex, "Error changing var risk state. Fixture {0}.", fixtureId);
			}
		}

		//Utility methods
		private static void LogAndRethrowFailure(Exception e, string logMessage, params object[] logMessageParams)
		{
			// Logs with the format arguments first. The throw below always happens, so every catch
			// that calls this ends in an exception.
			_logger.Error(e, logMessage, logMessageParams);
			// Only the message text is forwarded; the exception object itself is not attached,
			// unlike the HubHelper.Failure calls that pass ex. A null message becomes an empty
			// string.
			throw HubHelper.Failure(e.Message ?? string.Empty);
		}

        /// <summary>
        /// Drops blank people and gives unset ones an id. Example: [empty, Id 0, Id 7] returns two
        /// entries, the first holding a newly generated id and the second keeping 7.
        /// </summary>
        private T[] FilterEmptyAndAssignIds<T>(IEnumerable<T> persons, string fixtureId) where T: Person
        {
            // Null in, null out. Callers treat that differently: UpdateGameInformation keeps
            // Officials null, while UpdatePlayers turns a null squad into an empty collection.
            if (persons == null)
            {
                return null;
            }

            var list = new List<T>();
            foreach (var person in persons)
            {
                if (person.IsEmpty())
                {
                    continue;
                }
                // Id 0 is treated as unset. The generated id is written into the caller's own
                // object, not into a copy.
                if (person.Id == 0)
                {
                    person.Id = _personIdGenerator.GenerateNextId(fixtureId);
                }
                list.Add(person);
            }
            // A new array is returned, so later changes to the input collection do not affect it,
            // though the person objects are shared.
            return list.ToArray();
        }
	}
}
#pragma warning restore CS1591
